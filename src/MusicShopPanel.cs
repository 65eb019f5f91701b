/*
 * The shop screen shows gold, a preview of the selected item and a scroll view of roles and
 * assists. ShowIt registers with UICallBackManager so PlayerDataCallBack refreshes the gold text,
 * and HideIt unregisters it. Scroll view events arrive through IScrollView. A selection replaces
 * the preview object and records the choice. Ad and purchase events play sounds and forward the
 * request or the choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicShopPanel : UIBase, IScrollView, IUICallBack
{
    private Text _goldTxt;
    /// <summary>
    /// A snapshot of gold taken in ShowIt. Later changes arrive through PlayerDataCallBack instead.
    /// </summary>
    private int _curGold;

    private UIButton _btnClose;

    private Transform _showViewNode;
	private GameObject _showViewObj;

    private Transform _scrollViewNode;
    private ScrollView _scrollView;

    public override void CreateIt()
    {
        base.CreateIt();

        /*金币*/
        _goldTxt = transform.Find("GoldNode/Txt").GetComponent<Text>();

        /*点击屏蔽*/
        _btnClose = transform.Find("BtnClose").gameObject.AddComponent<UIButton>();
        _btnClose.OnBindEventClick(OnButtonClick);

        /*角色预览*/
        _showViewNode = transform.Find("ShowView/ViewNode");

        /*道具主界面*/
        _scrollViewNode = transform.Find("ScrollView");

        // The null check stops a repeated CreateIt from building a second scroll view.
        if (_scrollView == null)
        {
            _scrollView = ScrollViewResource.GetScrollView(_scrollViewNode);
            _scrollView.CreateIt();
        }
    }

    public override void ShowIt()
    {
        base.ShowIt();

        /*金币*/
        _curGold = MusicPlayerData.Instance.gold;
        _goldTxt.text = _curGold.ToString();

        /*Scroll*/
        _scrollView.ShowIt(this);

        /*注册回调*/
        UICallBackManager.Instance.RegisterNotify(this);
    }

    public override void HideIt()
    {
        base.HideIt();

        // Unregistering here stops gold updates while the shop is closed.
        _scrollView.HideIt();

        /*解除绑定*/
        UICallBackManager.Instance.UnRegisterNotify(this);
    }

    /*React- 按钮点击*/
    public void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnClose.gameObject))
		{
			UIManagerCtl.Instance.PlayAudio("click");
			HideIt ();
		}
    }

    public void ScrollViewSelect(int belongId, int indexId)
    {

        // Only one preview exists at a time, so the old one is destroyed first.
        if (_showViewObj != null)
        {
            Destroy(_showViewObj);
        }

        // belongId 0 builds a role preview and starts its random idle animation, and 1 builds an
        // assist preview. Keys are strings, so indexId 3 looks up "3". Other belongId values build
        // nothing.
        switch (belongId)
        {
            case 0:
                UIRoleCtl newRoleObj = UIRoleObjResource.GetRoleObj(_showViewNode, EnvUIAssistResource.UIRoleObj[indexId.ToString()].Path);
                newRoleObj.CreateIt();
                _showViewObj = newRoleObj.gameObject;

                break;
            case 1:
                _showViewObj = UIAssistRoleObjResource.GetAssistRoleObj(_showViewNode, EnvUIAssistResource.UIAssistRoleObj[indexId.ToString()].Path);
                break;
        }

        /*临时*/
        MusicPlayerDataAssist.SelectRoleAndAssist(belongId, indexId);
    }

    public void ScrollViewAd()
    {
		UIManagerCtl.Instance.PlayAudio("click");
        // The ad request goes out as notification "2", and no result is handled here.
        SystemAndroidCaller.Instance.MessageNotification("2");
    }

    public void ScrollBuySuccess(int belongId, int indexId)
    {
		UIManagerCtl.Instance.PlayAudio("complete");
        // A purchase also selects the bought item, but the preview is not rebuilt here.
        MusicPlayerDataAssist.SelectRoleAndAssist(belongId, indexId);
    }

    /*道具背景点击*/
	public void ScrollClickProp(){
		UIManagerCtl.Instance.PlayAudio("click");
	}

    /*角色背景点击*/
	public void ScrollClickRole()
	{
		UIManagerCtl.Instance.PlayAudio("click");
	}

    #region ICallBack

    public void PlayerDataCallBack()
    {
        // Reads gold straight from MusicPlayerData while the panel is registered for notices.
        _goldTxt.text = MusicPlayerData.Instance.gold.ToString();
    }

    public void BuySuccess()
    {
        // Adds a fixed 300 gold through MusicPlayerDataAssist.
        MusicPlayerDataAssist.AddGold(300);
    }

    #endregion
}
