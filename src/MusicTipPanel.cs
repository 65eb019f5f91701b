/*
 * A notice popup whose only button, BtnSure, hides it. Its ShowIt and HideIt just call UIBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicTipPanel : UIBase
{
    private UIButton _btnSure;

    public override void CreateIt()
    {
        base.CreateIt();
        // The button gets its UIButton component at creation, so CreateIt must run once before any
        // click.
        _btnSure = transform.Find("BtnSure").gameObject.AddComponent<UIButton>();
        _btnSure.OnBindEventClick(OnButtonClick);
    }

    public override void ShowIt()
    {
        base.ShowIt();
    }

    public override void HideIt()
    {
        base.HideIt();
    }

    private void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnSure.gameObject))
        {
            HideIt();
        }
    }

}
