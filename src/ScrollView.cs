/*
 * Drives a two-tab shop list where tab 0 shows roles and tab 1 shows assist roles, both reusing
 * one pool of UIScrollImage entries under Node/ScrollGroup. CreateIt wires the tab, ad and buy
 * buttons and fills the pool. ShowIt binds an IScrollView listener, fills the list for the last
 * tab used (tab 0 the first time) and shows the ad button when the platform caller returns 1.
 * Tapping an entry selects it and sets the buy button from ownership and gold, and BuyAction
 * spends gold, unlocks the entry and records the purchase. Each step reports to the listener when
 * one is bound.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollView : MonoBehaviour {

    private const int MaxScrollImageCount = UICtlGlobal.MaxScrollViewCount;

    private ScrollViewButton _btnRole;
    private ScrollViewButton _btnProp;

    private UIButton _btnAd;
    private UIMaskButton _btnBuy;

    private Transform _scrollGroupTf;
    /// <summary>
    /// Entries of the current tab in index order, so an item index doubles as a position in this
    /// list.
    /// </summary>
    private readonly List<UIScrollImage> _curScrollImageList = new List<UIScrollImage>();
    /// <summary>
    /// Pool shared by both tabs; it only grows, and entries past the current tab's count are
    /// deactivated.
    /// </summary>
    private readonly List<UIScrollImage> _maxScrollImageList = new List<UIScrollImage>();
    private int _maxSection;
    /// <summary>
    /// Pool size after growth, used to find which trailing entries to hide.
    /// </summary>
    private int LocalMaxUISection;
    /// <summary>
    /// Tab and item chosen last, read by BuyAction to price and unlock the right entry.
    /// </summary>
    private int _curSelectBelong;
    private int _curSelectIndex;
    /// <summary>
    /// Tab currently filled: -1 before the first ShowIt, then 0 for roles or 1 for assists.
    /// </summary>
    private int selectState;
    private IScrollView iScrollView;

    public void CreateIt() {
        _btnRole = transform.Find("Node/BtnRole").gameObject.AddComponent<ScrollViewButton>();
        _btnRole.CreateIt();
        _btnRole.OnBindEventClick(OnButtonClick);

        _btnProp = transform.Find("Node/BtnProp").gameObject.AddComponent<ScrollViewButton>();
        _btnProp.CreateIt();
        _btnProp.OnBindEventClick(OnButtonClick);


        _btnAd = transform.Find("Node/BtnGroup/BtnAd").gameObject.AddComponent<UIButton>();
        _btnAd.OnBindEventClick(OnButtonClick);

        _btnBuy = transform.Find("Node/BtnGroup/BtnBuy").gameObject.AddComponent<UIMaskButton>();
        _btnBuy.CreateIt();
        // The buy button only invokes this while in its unlock state.
        _btnBuy.ClickAction = BuyAction;

        _scrollGroupTf = transform.Find("Node/ScrollGroup");

        for (int i = 0; i < MaxScrollImageCount; i++) {
            if (_scrollGroupTf != null) {
                CreateUISectionImage();
            }
        }

        LocalMaxUISection = MaxScrollImageCount;

        // -1 makes the first ShowIt rebuild, because InitSectionData skips a tab that is already
        // filled.
        selectState = -1;
    }

    public void ShowIt(IScrollView iValue) {
        iScrollView = iValue;

        // Later calls pass the current tab, which InitSectionData ignores, so entries keep their
        // state from the last rebuild.
        InitSectionData(selectState == -1 ? 0 : selectState);
        RolePropState();

        if (SystemAndroidCaller.Instance.ADButton() == 1) {
            _btnAd.gameObject.SetActive(true);
        }
        else {
            _btnAd.gameObject.SetActive(false);
        }
    }

    public void HideIt() {

        iScrollView = null;
    }

    private void RolePropState() {
        // Shows the Image child of the active tab's button and hides the other's; -1 changes
        // neither.
        switch (selectState) {
            case 0:
                _btnRole.ShowIt();
                _btnProp.HideIt();
                break;
            case 1:
                _btnRole.HideIt();
                _btnProp.ShowIt();
                break;
        }
    }

    public void CreateUISectionImage() {
        UIScrollImage scrollImage = ScrollViewResource.GetScrollImage(_scrollGroupTf);
        scrollImage.CreateIt();

        _maxScrollImageList.Add(scrollImage);
    }

    /// <summary>
    /// Rebuilds only when state differs from the tab already filled; any value other than 0 or 1
    /// does nothing.
    /// </summary>
    public void InitSectionData(int state) {
        switch (state) {
            case 0:

                if (selectState != 0) {

                    selectState = 0;

                    _curScrollImageList.Clear();

                    // Item data is read by the keys "0" to Count-1, so the dictionary keys must be
                    // those index strings.
                    _maxSection = EnvUIAssistResource.UIRoleID.Count;

                    for (int i = 0; i < _maxSection; i++) {
                        UIScrollImage scrollImage;

                        // Reuse a pooled entry if there is one, else grow the pool; a pool of 6
                        // with 8 roles creates two entries and LocalMaxUISection becomes 8.
                        if (_maxScrollImageList.Count > i) {
                            scrollImage = _maxScrollImageList[i];
                        }
                        else {
                            CreateUISectionImage();

                            LocalMaxUISection = _maxScrollImageList.Count;

                            scrollImage = _maxScrollImageList[i];
                        }
                        scrollImage.gameObject.SetActive(true);
                        // Each entry starts unselected, locked or unlocked according to GetRole,
                        // and tagged with tab 0 and its index for click reports.
                        scrollImage.ShowIt(EnvUIAssistResource.UIRoleID[i.ToString()].Path, 0, MusicPlayerDataAssist.GetRole(i), EnvUIAssistResource.UIRoleID[i.ToString()].Price, 0, i);
                        // Plain assignment replaces the handler, so reusing an entry across
                        // rebuilds never stacks callbacks.
                        scrollImage.ActionClick = ActionClick;
                        _curScrollImageList.Add(scrollImage);
                    }

                    // With a pool of 6 and 4 roles, entries 4 and 5 are deactivated.
                    if (LocalMaxUISection > _maxSection) {
                        for (int i = _maxSection; i < LocalMaxUISection; i++) {
                            UIScrollImage scrollImage = _maxScrollImageList[i];
                            scrollImage.gameObject.SetActive(false);
                        }
                    }


                    // The worn role is selected. The buy button is hidden afterwards until the
                    // player taps an entry.
                    SelectIt(selectState, MusicPlayerData.Instance.selectRole);

                    _btnBuy.SetState_Hide();
                }
                break;
            case 1:

                if (selectState != 1) {

                    selectState = 1;

                    _curScrollImageList.Clear();

                    // Same rebuild as tab 0, using assist data and GetAssist for the lock state.
                    _maxSection = EnvUIAssistResource.UIAssistRoleID.Count;

                    for (int i = 0; i < _maxSection; i++) {
                        UIScrollImage scrollImage;

                        if (_maxScrollImageList.Count > i) {
                            scrollImage = _maxScrollImageList[i];
                        }
                        else {
                            CreateUISectionImage();
                            LocalMaxUISection = _maxScrollImageList.Count;
                            scrollImage = _maxScrollImageList[i];
                        }
                        scrollImage.gameObject.SetActive(true);
                        scrollImage.ShowIt(EnvUIAssistResource.UIAssistRoleID[i.ToString()].Path, 0, MusicPlayerDataAssist.GetAssist(i), EnvUIAssistResource.UIAssistRoleID[i.ToString()].Price, 1, i);
                        scrollImage.ActionClick = ActionClick;
                        _curScrollImageList.Add(scrollImage);
                    }

                    if (LocalMaxUISection > _maxSection) {
                        for (int i = _maxSection; i < LocalMaxUISection; i++) {
                            UIScrollImage scrollImage = _maxScrollImageList[i];
                            scrollImage.gameObject.SetActive(false);
                        }
                    }

                    // Selects the assist currently in use, then hides the buy button until an
                    // entry is tapped.
                    SelectIt(selectState, MusicPlayerData.Instance.selectAssist);

                    _btnBuy.SetState_Hide();
                }
                break;
        }
    }

    /// <summary>
    /// Shared click handler for the tab and ad buttons, dispatched by which GameObject was clicked.
    /// </summary>
    public void OnButtonClick(GameObject go) {
        if (go.Equals(_btnProp.gameObject)) {
            if (iScrollView != null) {
                iScrollView.ScrollClickProp();
            }

            // The listener is told about the tab switch before the list is rebuilt and the tab
            // highlight updated.
            InitSectionData(1);
            RolePropState();
        }
        else if (go.Equals(_btnRole.gameObject)) {

            if (iScrollView != null) {
                iScrollView.ScrollClickRole();
            }

            InitSectionData(0);
            RolePropState();
        }
        else if (go.Equals(_btnAd.gameObject)) {
            if (iScrollView != null) {
                iScrollView.ScrollViewAd();
            }
        }
    }

    private void ActionClick(int belongId, int indexId) {
        switch (belongId) {
            case 0:
                // A value of 1 means the item is owned, so it is only selected and there is
                // nothing to buy.
                if (MusicPlayerDataAssist.GetRole(indexId) == 1) {
                    SelectIt(belongId, indexId);
                    _btnBuy.SetState_Hide();
                }
                else {
                    SelectIt(belongId, indexId);

                    // The price is stored as a string and parsed as an int; the buy button becomes
                    // clickable only if gold covers it, otherwise it shows its locked look.
                    bool isOk = MusicPlayerDataAssist.IsEnoughGold(int.Parse(EnvUIAssistResource.UIRoleID[indexId.ToString()].Price));

                    if (isOk) {
                        _btnBuy.SetState_Unlock();
                    }
                    else {
                        _btnBuy.SetState_Lock();
                    }
                }
                break;
            case 1:

                if (MusicPlayerDataAssist.GetAssist(indexId) == 1) {
                    SelectIt(belongId, indexId);
                    _btnBuy.SetState_Hide();
                }
                else {
                    SelectIt(belongId, indexId);

                    bool isOk = MusicPlayerDataAssist.IsEnoughGold(int.Parse(EnvUIAssistResource.UIAssistRoleID[indexId.ToString()].Price));

                    if (isOk) {
                        _btnBuy.SetState_Unlock();
                    }
                    else {
                        _btnBuy.SetState_Lock();
                    }
                }
                break;
        }
    }

    private void SelectIt(int belongId, int indexId) {

        // Clears the highlight on every active entry before marking the chosen one; indexId must
        // be within the current tab's entries.
        for (int i = 0; i < _curScrollImageList.Count; i++) {
            _curScrollImageList[i].SelectIt(belongId, 0);
        }

        _curScrollImageList[indexId].SelectIt(belongId, 1);

        _curSelectBelong = belongId;
        _curSelectIndex = indexId;

        if (iScrollView != null) {
            iScrollView.ScrollViewSelect(belongId, indexId);
        }
    }

    /// <summary>
    /// Runs from the buy button in its unlock state and acts on the last selection stored by
    /// SelectIt.
    /// </summary>
    private void BuyAction() {

        if (_curSelectBelong == 0) {
            // When MiniGold returns false nothing changes and the buy button keeps its state.
            bool isMoreMoney = MusicPlayerDataAssist.MiniGold(int.Parse(EnvUIAssistResource.UIRoleID[_curSelectIndex.ToString()].Price));

            if (isMoreMoney) {
                // On success the entry drops its lock and price, ownership is stored, the listener
                // is told and the buy button hides.
                _curScrollImageList[_curSelectIndex].UnlockIt(_curSelectBelong, 1);

                MusicPlayerDataAssist.SetRole(_curSelectIndex);

                if (iScrollView != null) {
                    iScrollView.ScrollBuySuccess(_curSelectBelong, _curSelectIndex);
                }

                _btnBuy.SetState_Hide();
            }
        }
        else {
            // Same purchase flow for assist roles, recorded with SetAssistRole.
            bool isMoreMoney = MusicPlayerDataAssist.MiniGold(int.Parse(EnvUIAssistResource.UIAssistRoleID[_curSelectIndex.ToString()].Price));

            if (isMoreMoney) {
                _curScrollImageList[_curSelectIndex].UnlockIt(_curSelectBelong, 1);

                MusicPlayerDataAssist.SetAssistRole(_curSelectIndex);

                if (iScrollView != null) {
                    iScrollView.ScrollBuySuccess(_curSelectBelong, _curSelectIndex);
                }

                _btnBuy.SetState_Hide();
            }
        }
    }

    /// <summary>
    /// Tab button whose child named Image is shown for the active tab; CreateIt must run before
    /// ShowIt or HideIt.
    /// </summary>
    private class ScrollViewButton : UIButton {
        private Transform _childTf;

        public void CreateIt() {
            _childTf = transform.Find("Image");
        }

        public void ShowIt() {
            _childTf.gameObject.SetActive(true);
        }

        public void HideIt() {
            _childTf.gameObject.SetActive(false);
        }
    }
}
