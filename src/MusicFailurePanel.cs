/*
 * Shown after a failed run. Its one close button hides this panel and the run panel, then shows
 * the main panel, which returns the player to the menu.
 */
using UnityEngine;
using System;
using KT.UI;
using UnityEngine.UI;
using DG.Tweening;

public class MusicFailurePanel : UIBase
{
    private UIButton _btnClose;

    public MusicFailurePanel()
    {

    }

    public override void CreateIt()
    {
        base.CreateIt();

        // CreateIt must run before any click, since the handler compares the clicked object
        // against this button's GameObject.
        _btnClose = transform.Find("BtnClose").gameObject.AddComponent<UIButton>();
        _btnClose.OnBindEventClick(OnButtonClick);
    }

    public override void ShowIt()
    {
        base.ShowIt();

    }

    public void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnClose.gameObject))
        {
			HideIt();
			UIManagerCtl.Instance.GetPanel (UICtlGlobal.MusicRunPanel).HideIt ();
			UIManagerCtl.Instance.GetPanel (UICtlGlobal.MusicMainPanel).ShowIt ();
        }

    }

}
