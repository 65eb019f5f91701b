/*
 * Shows a row of section nodes for the level being played, with the current level number on the
 * left and the next on the right. CreateIt anchors the row, keeps the Image child as a hidden
 * template and clones it into a pool. InitSectionData activates and colors the nodes for a type (0
 * or 1), places the level labels and selects node 0. UpSectionList advances the row and starts a
 * timer that Update checks each frame, then after a fixed delay calls Section_ToNext or
 * Section_FinishLevel on the ISectionList bound by ShowIt. The listener field is static, so
 * binding or clearing it on one instance affects all instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SectionListNicknack : MonoBehaviour {

    private static string ImgPath = "Prefabs/UI/MusicRunPanel/";

    private UiLevelSignText _leftText;
    private UiLevelSignText _rightText;

    private UiSectionImage _sectionImage;
    private Transform _sectionListNodeTf;

    /// <summary>
    /// Nodes in use for the current level, in order; _curSection indexes into it.
    /// </summary>
    private readonly List<UiSectionImage> _sectionList = new List<UiSectionImage>();

    /// <summary>
    /// Pool of cloned nodes; it only grows.
    /// </summary>
    private readonly List<UiSectionImage> _maxSectionList = new List<UiSectionImage>();

    private float _sectionImageSpacing;
    private float _sectionImageWidth;

    /// <summary>
    /// Seconds between UpSectionList moving to the next node and Section_ToNext being called.
    /// </summary>
    private float MaxSectionChangeTime = UICtlGlobal.SectionMaxSectionTime;
    private bool _useSectionChange;
    private float _curSectionChangeTime;

    /// <summary>
    /// Seconds between reaching the last node and Section_FinishLevel being called.
    /// </summary>
    private float MaxLevelChangeTime = UICtlGlobal.SectionMaxLevelTime;
    private bool _useLevelChange;
    private float _curLevelChangeTime;

    private int _curSection;
    private int _maxSection;
    private const int MaxUiSection = UICtlGlobal.SectionMaxInit;
    private int _localMaxUiSection;
    
    private float UITextHeight = UICtlGlobal.SectionUiTextHeight;

    private int _type;

    private static ISectionList _iSectionList;

    public void CreateIt() {
        _sectionListNodeTf = transform.Find("SectionListNode");
        RectTransform rt = _sectionListNodeTf.GetComponent<RectTransform>();
        rt.anchorMax = new Vector2(0.5f,1);
        rt.anchorMin = new Vector2(0.5f,1);
        rt.anchoredPosition3D = UICtlGlobal.SectionInitPosV3;

        // The template node stays inactive and is only cloned, never shown.
        _sectionImage = transform.Find("SectionListNode/Image").gameObject.AddComponent<UiSectionImage>();
        _sectionImage.gameObject.SetActive(false);
        _sectionImage.CreateIt();

        // Spacing and node width feed the label positions worked out in InitSectionData.
        _sectionImageSpacing = _sectionListNodeTf.GetComponent<HorizontalLayoutGroup>().spacing;
        _sectionImageWidth = _sectionImage.GetComponent<RectTransform>().sizeDelta.x;

        for (int i = 0; i < MaxUiSection; i++) {
            CreateUiSectionImage();
        }

        _localMaxUiSection = MaxUiSection;

        /*left*/
        _leftText = transform.Find("LevelLeft").gameObject.AddComponent<UiLevelSignText>();
        _rightText = transform.Find("LevelRight").gameObject.AddComponent<UiLevelSignText>();

        _leftText.CreateIt();
        _rightText.CreateIt();
    }

    public void ShowIt(ISectionList iValue) {
        _iSectionList = iValue;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Only nodes of the current level are deactivated; other pool entries keep their state.
    /// </summary>
    public void HideIt() {
        _iSectionList = null;

        foreach (UiSectionImage sectionImage in _sectionList) {
            sectionImage.gameObject.SetActive(false);
        }

        _sectionList.Clear();

        gameObject.SetActive(false);
    }

    private void CreateUiSectionImage() {
        // Cloning the inactive template gives inactive copies that carry the UiSectionImage
        // component added in CreateIt.
        GameObject go = Instantiate(_sectionImage.gameObject);
        go.transform.SetParent(_sectionListNodeTf);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        _maxSectionList.Add(go.GetComponent<UiSectionImage>());
    }

    public void InitSectionData(int type) {
        _sectionList.Clear();

        _leftText.SetBg(type);
        _rightText.SetBg(type);

        // The node count is always the fixed initial size, so the pool grows only if it holds
        // fewer clones than that.
        _maxSection = MaxUiSection;
        for (int i = 0; i < _maxSection; i++) {
            UiSectionImage sectionImage;
            if (_maxSectionList.Count > i) {
                sectionImage = _maxSectionList[i];
            }
            else {
                CreateUiSectionImage();

                _localMaxUiSection = _maxSectionList.Count;

                sectionImage = _maxSectionList[i];
            }
            sectionImage.gameObject.SetActive(true);
            // CreateIt runs on each node before use, so its Animator and Image are looked up on
            // that node itself.
            sectionImage.CreateIt();
            sectionImage.SetTriggerIdle();
            _sectionList.Add(sectionImage);
        }

        if (_localMaxUiSection > _maxSection) {
            for (int i = _maxSection; i < _localMaxUiSection; i++) {
                UiSectionImage sectionImage = _maxSectionList[i];
                sectionImage.gameObject.SetActive(false);
            }
        }

        //color

        foreach (UiSectionImage sectionImage in _sectionList) {
            sectionImage.SetBg(type);
        }

        // Labels sit just outside the row: with spacing 10, width 40 and 5 nodes the row is 250
        // wide, and each label is placed 125 plus the offset from the centre.
        float SectionWidth = (_sectionImageSpacing + _sectionImageWidth) * _maxSection;
        
        float textX = (SectionWidth/2.0f) + UICtlGlobal.SectionUiTextOffsetX;
        _leftText.SetAnchoredPosition(new Vector3(-textX, UITextHeight, 0));
        _rightText.SetAnchoredPosition(new Vector3(textX, UITextHeight, 0));

        /*level*/
        _leftText.SetText(MusicPlayerDataAssist.GetCurLevel().ToString());
        _rightText.SetText((MusicPlayerDataAssist.GetCurLevel() + 1).ToString());

        // Resets progress and cancels any pending timers from a previous level.
        _curSection = 0;
        _curSectionChangeTime = 0;
        _curLevelChangeTime = 0;

        _useSectionChange = false;
        _useLevelChange = false;

        if (_sectionList != null && _sectionList.Count > 0) {
            _sectionList[0].SetTriggerSelect();
        }
    }

    /// <summary>
    /// Marks the current node done; on any node but the last it advances and calls
    /// Section_ToCreateRoad at once, while Section_ToNext waits for the section timer.
    /// </summary>
    public void UpSectionList() {

        _sectionList[_curSection].SetTriggerAction();
        if (_curSection < (_maxSection - 1)) {
            _curSection++;
            UICtlShareData.GetInstance().curSection++;
            _useSectionChange = true;

            if (_iSectionList != null) {
                _iSectionList.Section_ToCreateRoad();
            }
            _sectionList[_curSection].SetTriggerSelect();
        }
        else if (_curSection < _maxSection) {

            // On the last node no advance happens; the level timer starts and the listener is told
            // Section_ToFinish, and each further call repeats this.
            _useLevelChange = true;

            if (_iSectionList != null) {
                _iSectionList.Section_ToFinish();
            }
        }
    }

    /// <summary>
    /// Plays the half animation on the current node, only while the row is active.
    /// </summary>
    public void HalfSection() {
        if (gameObject.activeSelf)
        {
            _sectionList[_curSection].SetTriggerHalf();
        }
    }

    void Update() {
        // Each timer accumulates frame time and fires once when it passes its limit, then resets
        // and stops.
        if (_useSectionChange) {
            _curSectionChangeTime += Time.deltaTime;

            if (_curSectionChangeTime > MaxSectionChangeTime) {
                _useSectionChange = false;
                _curSectionChangeTime = 0;

                if (_iSectionList != null) {
                    _iSectionList.Section_ToNext();
                }
            }
        }

        if (_useLevelChange) {
            _curLevelChangeTime += Time.deltaTime;

            if (_curLevelChangeTime > MaxLevelChangeTime) {
                _useLevelChange = false;
                _curLevelChangeTime = 0;

                if (_iSectionList != null) {
                    _iSectionList.Section_FinishLevel();
                }
            }
        }
    }

    /// <summary>
    /// Level label whose background depends on the level type; CreateIt must run before the other
    /// methods.
    /// </summary>
    public class UiLevelSignText : MonoBehaviour {
        private RectTransform _rectTransform;

        private Image _imageBg;
        private Text _text;

        public void CreateIt() {
            _rectTransform = transform.GetComponent<RectTransform>();
            _text = transform.Find("Text").GetComponent<Text>();

            _imageBg = transform.GetComponent<Image>();
        }

        /// <summary>
        /// Types other than 0 and 1 leave the current sprite unchanged.
        /// </summary>
        public void SetBg(int type) {
            switch (type) {
                case 0:
                    _imageBg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "NormaImgBg");
                    break;
                case 1:
                    _imageBg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "HellImgBg");
                    break;
            }
        }

        public void SetText(string str) {
            _text.text = str;
        }

        public void SetAnchoredPosition(Vector3 position) {
            _rectTransform.anchoredPosition3D = position;
        }
    }

    /// <summary>
    /// Section node driven by the Animator triggers Idle, Half and Action; CreateIt must run before
    /// any of them.
    /// </summary>
    public class UiSectionImage : MonoBehaviour {
        private Animator _animator;
        private Image _imageBg;

        public void CreateIt() {
            _animator = transform.Find("Image").GetComponent<Animator>();

            _imageBg = transform.GetComponent<Image>();
        }

        public void SetBg(int type) {
            switch (type) {
                case 0:
                    _imageBg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "NormalNodeBg");
                    break;
                case 1:
                    _imageBg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "HellNodeBg");
                    break;
            }
        }

        public void SetTriggerIdle() {
            _animator.SetTrigger("Idle");
        }

        /// <summary>
        /// Fires the Half trigger, the same one HalfSection fires.
        /// </summary>
        public void SetTriggerSelect() {
            _animator.SetTrigger("Half");
        }

        public void SetTriggerAction() {
            _animator.SetTrigger("Action");
        }

        public void SetTriggerHalf() {
            _animator.SetTrigger("Half");
        }
    }
}
