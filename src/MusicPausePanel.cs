/*
 * Pause menu over the run panel with three exits. Again hides this panel and calls ShowIt on the
 * run panel again, continue only hides this panel, and main panel hides both this and the run
 * panel before showing the main menu.
 */
using UnityEngine;
using System;
using KT.UI;
using UnityEngine.UI;

public class MusicPausePanel : UIBase
{
    UIButton _btnAgain;
    UIButton _btnContinue;
    UIButton _btnMainPanel;

    public MusicPausePanel() : base()
	{
        
	}

    public override void CreateIt()
    {
        base.CreateIt();

        _btnAgain = transform.Find("BtnAgain").gameObject.AddComponent<UIButton>();
        _btnAgain.OnBindEventClick(OnButtonClick);

        _btnContinue = transform.Find("BtnContinue").gameObject.AddComponent<UIButton>();
        _btnContinue.OnBindEventClick(OnButtonClick);

        _btnMainPanel = transform.Find("BtnMainPanel").gameObject.AddComponent<UIButton>();
        _btnMainPanel.OnBindEventClick(OnButtonClick);


    }

    public override void ShowIt()
    {
        base.ShowIt();

    }


    public void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnAgain.gameObject))
        {

            HideIt();

            // The run panel is not hidden first; only its ShowIt is called again.
            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicRunPanel).ShowIt();

        }
        else if (go.Equals(_btnContinue.gameObject))
        {
            HideIt();
        }
        else if (go.Equals(_btnMainPanel.gameObject))
        {
            HideIt();

            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicRunPanel).HideIt();
            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicMainPanel).ShowIt();
        }

    }

}
