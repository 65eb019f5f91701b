/*
 * Callbacks a shop scroll view raises for item selection, ad and purchase choices, and taps on its
 * backgrounds.
 */
using UnityEngine;

public interface IScrollView
{
    /*角色被选中*/
    void ScrollViewSelect(int belongId, int indexId);

    /*角色广告选中*/
    void ScrollViewAd();

    /*角色购买选中*/
    void ScrollBuySuccess(int belongId, int indexId);

    /*道具背景点击*/
    void ScrollClickProp();

    /*角色背景点击*/
    void ScrollClickRole();
}
