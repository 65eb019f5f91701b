/*
 * Callbacks for normal levels: road creation, next stage, finish celebration and reward payout.
 */
using UnityEngine;

public interface ISectionList
{
    /*创建第N关道路*/
    void Section_ToCreateRoad();

    /*第N关到达完成N+1,切换到第N+1关*/
    void Section_ToNext();

    /*展示完成的盛典*/
    void Section_FinishLevel();

    /*发放奖励*/
    void Section_ToFinish();
}
