/*
 * Two callback contracts: one for player data changes, and one that takes a string index.
 */
using UnityEngine;

public interface IUICallBack
{
    /*玩家数据变动的回调*/
    void PlayerDataCallBack();

}


public interface UIBaseCallBack
{
    void UICallBack(string index);
}
