/*
 * Confirms leaving the game. CreateIt attaches UIButton components to the BtnExit and BtnCancel
 * children and sends both to one handler, which quits the application on exit or only hides the
 * panel on cancel.
 */
using UnityEngine;
using System;
using KT.UI;
using UnityEngine.UI;

public class MusicExitPanel : UIBase
{
    private UIButton _btnExit;
    private UIButton _btnCancel;
	public MusicExitPanel()
	{

	}
    public override void CreateIt()
    {
        base.CreateIt();

        _btnExit = transform.Find("BtnExit").gameObject.AddComponent<UIButton>();
        _btnExit.OnBindEventClick(OnButtonClick);

        _btnCancel = transform.Find("BtnCancel").gameObject.AddComponent<UIButton>();
        _btnCancel.OnBindEventClick(OnButtonClick);

    }

    private void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnExit.gameObject))
        {
			Application.Quit();


        }
        else if (go.Equals(_btnCancel.gameObject))
        {
            HideIt();
        }

    }
}
