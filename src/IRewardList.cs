/*
 * Callbacks for reward levels: road creation, next stage, level completion and payout.
 */
using UnityEngine;

public interface IRewardList
{
    /*创建第N关道路*/
    void Reward_ToCreateRoad();

    /*第N关到达完成N+1,切换到第N+1关*/
    void Reward_ToNext();
    /*当前关卡全部达成*/
    void Reward_FinishLevel();

    /*发放奖励*/
    void Reward_ToFinish();
}
