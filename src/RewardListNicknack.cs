/*
 * Keeps a pool of stage nodes cloned from one hidden template, so bars of different lengths reuse
 * the same objects. CreateIt runs once first; InitSectionData then picks the active nodes for a
 * run, UpRewardList advances one stage per call, and Update counts the delays that fire the
 * listener's callbacks. With no listener set through ShowIt, progress still moves but no callback
 * fires; HideIt drops the listener and cancels both pending delays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward-mode progress bar, the counterpart of SectionListNicknack. It shows one node per stage
/// and fires delayed callbacks: a stage done asks for Reward_ToNext after RewardMaxSectionTime, the
/// last stage asks for Reward_FinishLevel after RewardMaxLevelTime.
/// </summary>
public class RewardListNicknack : MonoBehaviour {

    /// <summary>
    /// The template stays inactive and serves only as the source of copies.
    /// </summary>
    private SectionListNicknack.UiSectionImage _rewardImage;
    private Transform _rewardListNodeTf;

    /// <summary>
    /// These are the nodes in use for the current run, in stage order; index _curSection is the
    /// current stage.
    /// </summary>
    private readonly List<SectionListNicknack.UiSectionImage> _rewardList = new List<SectionListNicknack.UiSectionImage>();

    /// <summary>
    /// This holds every copy made so far. It only grows; nodes beyond _maxSection are just hidden.
    /// </summary>
    private readonly List<SectionListNicknack.UiSectionImage> _maxRewardList = new List<SectionListNicknack.UiSectionImage>();

    private bool _useSectionChange;
    private float _curSectionChangeTime;

    private bool _useLevelChange;
    private float _curLevelChangeTime;

    private int _curSection;
    private int _maxSection;

    private IRewardList _iRewardList;

    public void CreateIt() {
        _rewardListNodeTf = transform.Find("RewardListNode");
        SetTopAnchored(_rewardListNodeTf.GetComponent<RectTransform>(), UICtlGlobal.RewardInitPosV3);
        SetTopAnchored(transform.Find("RewardBg").GetComponent<RectTransform>(), UICtlGlobal.RewardBgInitPosV3);

        _rewardImage = transform.Find("RewardListNode/Image").gameObject.AddComponent<SectionListNicknack.UiSectionImage>();
        _rewardImage.gameObject.SetActive(false);
        _rewardImage.CreateIt();

        // This prebuilds RewardMaxInit copies; InitSectionData adds more only when a fixed stage
        // count is larger.
        for (int i = 0; i < UICtlGlobal.RewardMaxInit; i++) {
            CreateUiRewardImage();
        }
    }

    public void ShowIt(IRewardList iValue) {
        _iRewardList = iValue;

        gameObject.SetActive(true);
    }

    public void HideIt() {
        _iRewardList = null;

        foreach (SectionListNicknack.UiSectionImage rewardImage in _rewardList) {
            rewardImage.gameObject.SetActive(false);
        }

        _rewardList.Clear();

        _useSectionChange = false;
        _useLevelChange = false;

        gameObject.SetActive(false);
    }

    private void SetTopAnchored(RectTransform rt, Vector3 position) {
        rt.anchorMax = new Vector2(0.5f, 1);
        rt.anchorMin = new Vector2(0.5f, 1);
        rt.anchoredPosition3D = position;
    }

    private void CreateUiRewardImage() {
        // A copy of the inactive template starts inactive, and InitSectionData activates the ones
        // it uses.
        GameObject go = Instantiate(_rewardImage.gameObject);
        go.transform.SetParent(_rewardListNodeTf);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        _maxRewardList.Add(go.GetComponent<SectionListNicknack.UiSectionImage>());
    }

    /// <summary>
    /// Starts the bar over: RewardFixedSectionCount stages when RewardUseFixedSection is set,
    /// otherwise RewardMaxInit, with the first one current.
    /// </summary>
    public void InitSectionData() {
        _rewardList.Clear();

        // With RewardUseFixedSection set and RewardFixedSectionCount 5, five nodes become active
        // and any further pooled nodes are hidden.
        _maxSection = UICtlGlobal.RewardUseFixedSection ? UICtlGlobal.RewardFixedSectionCount : UICtlGlobal.RewardMaxInit;
        while (_maxRewardList.Count < _maxSection) {
            CreateUiRewardImage();
        }

        for (int i = 0; i < _maxRewardList.Count; i++) {
            SectionListNicknack.UiSectionImage rewardImage = _maxRewardList[i];
            rewardImage.gameObject.SetActive(i < _maxSection);
            if (i < _maxSection) {
                rewardImage.CreateIt();
                rewardImage.SetTriggerIdle();
                _rewardList.Add(rewardImage);
            }
        }

        _curSection = 0;
        _curSectionChangeTime = 0;
        _curLevelChangeTime = 0;

        _useSectionChange = false;
        _useLevelChange = false;

        // Node 0 is indexed without a check, so _maxSection must be at least 1.
        _rewardList[0].SetTriggerSelect();
    }

    /// <summary>
    /// Completes the current stage, whether it was scored or missed. Before the last stage it moves
    /// the bar on and schedules Reward_ToNext; the last stage schedules Reward_FinishLevel once,
    /// and later calls do nothing until InitSectionData.
    /// </summary>
    public void UpRewardList() {
        // After the last stage _curSection equals _maxSection, so further calls stop here.
        if (_curSection >= _maxSection) {
            return;
        }

        _rewardList[_curSection].SetTriggerAction();
        _curSection++;

        if (_curSection < _maxSection) {
            // With three stages, the first two calls each raise the shared counter by one; the
            // third schedules the finish instead.
            UICtlShareData.GetInstance().curSection++;
            _useSectionChange = true;
            _curSectionChangeTime = 0;

            if (_iRewardList != null) {
                // Reward_ToCreateRoad fires at once, while Reward_ToNext follows from Update after
                // the delay.
                _iRewardList.Reward_ToCreateRoad();
            }
            _rewardList[_curSection].SetTriggerSelect();
        }
        else {
            _useLevelChange = true;
            _curLevelChangeTime = 0;

            if (_iRewardList != null) {
                _iRewardList.Reward_ToFinish();
            }
        }
    }

    void Update() {
        // The timers advance only while the object is active; HideIt deactivates it and clears
        // both flags, so a pending callback never fires.
        if (_useSectionChange) {
            _curSectionChangeTime += Time.deltaTime;

            // The comparison is strict, so the callback fires on the first frame whose summed time
            // passes the limit.
            if (_curSectionChangeTime > UICtlGlobal.RewardMaxSectionTime) {
                _useSectionChange = false;
                _curSectionChangeTime = 0;

                if (_iRewardList != null) {
                    _iRewardList.Reward_ToNext();
                }
            }
        }

        if (_useLevelChange) {
            _curLevelChangeTime += Time.deltaTime;

            if (_curLevelChangeTime > UICtlGlobal.RewardMaxLevelTime) {
                _useLevelChange = false;
                _curLevelChangeTime = 0;

                if (_iRewardList != null) {
                    _iRewardList.Reward_FinishLevel();
                }
            }
        }
    }
}
