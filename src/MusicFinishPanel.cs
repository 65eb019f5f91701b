/*
 * Shows the level-complete reward and credits gold. ShowIt takes a snapshot of the player's gold
 * and picks the reward: a fixed 50 normally, or the shared curGold in reward mode. It also decides
 * whether the next run is a reward run and starts two timers. Update then reveals the continue
 * button after DelayContinueTime and, after DelayGoldTime, tweens and saves the base reward. The
 * double button sends an Android message, while BuySuccessNormal and BuySuccessMul pass the
 * snapshot plus a multiplied reward to SetGold.
 */
using UnityEngine;
using System;
using KT.UI;
using UnityEngine.UI;
using UGUI;

public class MusicFinishPanel : UIBase
{
    private UIButton _btnContinue;

    private UIButton _btnDoubleGold;
    private Image _doubleImage;
    /// <summary>
    /// Continue-button timer. ShowIt sets it, Update counts it up until it passes
    /// maxDelayContinueTime (2 s), and then it is cleared.
    /// </summary>
    private bool useDelayContinue;
    private float maxDelayContinueTime = UICtlGlobal.DelayContinueTime;
    private float curDelayContinueTime;

    private Text _goldTxt;

    private UITweenNumberCounter _uiTweenNumberCounter;

    /// <summary>
    /// Gold timer. Once it passes maxDelayGoldTime (1 s), Update awards and saves the base reward;
    /// BuySuccessNormal and BuySuccessMul clear the flag, so that step is skipped if they run
    /// first.
    /// </summary>
    private bool useDelayGold;
    private float maxDelayGoldTime = UICtlGlobal.DelayGoldTime;
    private float curDelayGoldTIme;
    /// <summary>
    /// Player gold captured in ShowIt before any reward; every later gold figure in this panel is
    /// computed from it.
    /// </summary>
    private int curGold;

    private Text _levelTxt;
    private Text _goldRewardTxt;


    /// <summary>
    /// Reward mode as it was when the panel opened. ShowIt then changes the stored mode for the
    /// next run, so this copy keeps later code on the current run's reward.
    /// </summary>
    private bool _rewardModeFlag;


    /// <summary>
    /// Optional effect; when gold is awarded it is switched off and then on to restart it.
    /// </summary>
    public Transform EffectTf;

    private string ImgPath = "Prefabs/UI/MusicFinishPanel/";


    public MusicFinishPanel()
	{

	}
    public override void CreateIt()
    {
        base.CreateIt();

        _btnContinue = transform.Find("BtnContinue").gameObject.AddComponent<UIButton>();
        _btnContinue.OnBindEventClick(OnButtonClick);
        _btnDoubleGold = transform.Find("BtnDouble").gameObject.AddComponent<UIButton>();
        // Unlike the continue button, this one is bound through OnBindEventUp.
        _btnDoubleGold.OnBindEventUp(OnButtonClick);
        _doubleImage = _btnDoubleGold.GetComponent<Image>();

        _goldTxt = transform.Find("GoldNode/Txt").gameObject.GetComponent<Text>();
        _uiTweenNumberCounter = _goldTxt.GetComponent<UITweenNumberCounter>();
        
        _levelTxt = transform.Find("LevelTxt").gameObject.GetComponent<Text>();

        _goldRewardTxt = transform.Find("GoldReward").gameObject.GetComponent<Text>();
    }

    public override void ShowIt()
    {
        base.ShowIt();

        if (EffectTf != null)
        {
            EffectTf.gameObject.SetActive(false);
        }

        _btnDoubleGold.gameObject.SetActive(true);

        // Continue stays hidden until the delay in Update elapses.
        _btnContinue.gameObject.SetActive(false);
        curDelayContinueTime = 0f;
        useDelayContinue = true;

        curGold = MusicPlayerData.Instance.gold;
        _goldTxt.text = curGold.ToString();
        // Disabled so the text stays at the snapshot until UpGoldTxt plays the counter.
        _uiTweenNumberCounter.enabled = false;
        curDelayGoldTIme = 0f;
        useDelayGold = true;
        
        _levelTxt.text = MusicPlayerDataAssist.GetFinishName();

        _rewardModeFlag = MusicPlayerDataAssist.isRewardMode();
        if (!_rewardModeFlag)
        {
            _goldRewardTxt.text = UICtlGlobal.FinishRewardGold.ToString();
            _levelTxt.gameObject.SetActive(true);
            _doubleImage.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "double");
        }
        else
        {
            _goldRewardTxt.text = UICtlShareData.GetInstance().curGold.ToString();
            _levelTxt.gameObject.SetActive(false);
            _doubleImage.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "quintuple");
        }

        // update reward mode
        if (!_rewardModeFlag && MusicPlayerDataAssist.GetCurLevel() % 2 == 0 && MusicPlayerDataAssist.GetCurLevel() != UICtlGlobal.RewardLevel)
        {
            // A normal run on an even level other than RewardLevel (0) makes the next run a reward
            // run. For example, finishing level 4 in normal mode sets it, while finishing level 3,
            // level 0 or any reward run clears it, so here a reward run is always followed by a
            // normal one.
            MusicPlayerDataAssist.SetRewardMode(true);
        }
        else
        {
            MusicPlayerDataAssist.SetRewardMode(false);
        }


        
        // The double button turned on earlier in ShowIt is kept only when ADButton returns 1.
        if (SystemAndroidCaller.Instance.ADButton() == 1)
        {
            _btnDoubleGold.gameObject.SetActive(true);
        }
        else
        {
            _btnDoubleGold.gameObject.SetActive(false);
        }

    }

    public void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnContinue.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");

            HideIt();
            EnvSectionAssist.NextLevel();

            
        }
        else if (go.Equals(_btnDoubleGold.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            // Hidden at once so the offer can be sent only once per ShowIt.
            _btnDoubleGold.gameObject.SetActive(false);
            if (_rewardModeFlag)
            {
                SystemAndroidCaller.Instance.MessageNotification("5");
            }
            else
            {
                SystemAndroidCaller.Instance.MessageNotification("4");
            }
            
        }
    }

    private void Update()
    {
        if (useDelayContinue)
        {
            curDelayContinueTime += Time.deltaTime;
            // Strict comparison, so the button appears on the first frame after the full delay has
            // passed.
            if (curDelayContinueTime > maxDelayContinueTime)
            {
                curDelayContinueTime = 0f;
                useDelayContinue = false;
                _btnContinue.gameObject.SetActive(true);
            }
        }

        if (useDelayGold)
        {
            // refresh gold ui once after the delay
            curDelayGoldTIme += Time.deltaTime;
            if (curDelayGoldTIme > maxDelayGoldTime)
            {
                curDelayGoldTIme = 0f;
                useDelayGold = false;

                if (_rewardModeFlag)
                {
                    // Example: a snapshot of 200 with a shared curGold of 30 tweens 200 to 230,
                    // and in normal mode it tweens 200 to 250.
                    UpGoldTxt(curGold, curGold + UICtlShareData.GetInstance().curGold);
                }
                else
                {
                    UpGoldTxt(curGold, curGold + UICtlGlobal.FinishRewardGold);
                }


                if (EffectTf != null)
                {
                    EffectTf.gameObject.SetActive(false);
                    // Turning the object off before on restarts its effect even if it was already
                    // active.
                    EffectTf.gameObject.SetActive(true);
                }

                // Gold is written as an absolute value built from the snapshot, not added to the
                // current total, and saved right away.
                MusicPlayerData.Instance.gold = curGold + (_rewardModeFlag ? UICtlShareData.GetInstance().curGold : UICtlGlobal.FinishRewardGold);
                MusicPlayerData.Instance.Save(); // save gold
            }
        }
    }

    /// <summary>
    /// Plays the gain sound and replays the counter from from to to; both values are cast to uint
    /// for the counter.
    /// </summary>
    private void UpGoldTxt(int from,int to)
    {
        UIManagerCtl.Instance.PlayAudio("gain");
        _uiTweenNumberCounter.ResetToBeginning();
        _uiTweenNumberCounter.from = (uint)from;
        _uiTweenNumberCounter.to = (uint)to;
        _uiTweenNumberCounter.Play();
    }
        
    /// <summary>
    /// Applies the normal-mode doubled reward. With a 200 snapshot the counter runs 250 to 300 and
    /// 300 is passed to SetGold, whether or not Update already stored 250. Clearing useDelayGold
    /// first stops Update from writing the smaller base award later.
    /// </summary>
    public void BuySuccessNormal()
    {
        useDelayGold = false;
        if (EffectTf != null)
        {
            EffectTf.gameObject.SetActive(false);
            EffectTf.gameObject.SetActive(true);
        }
        // The reward label shows the multiplied amount, 50 × 2 = 100.
        _goldRewardTxt.text = (UICtlGlobal.FinishRewardGold * UICtlGlobal.FinishNormalMul).ToString();

        UpGoldTxt(curGold + UICtlGlobal.FinishRewardGold, curGold + UICtlGlobal.FinishRewardGold * UICtlGlobal.FinishNormalMul);
        MusicPlayerDataAssist.SetGold(curGold + UICtlGlobal.FinishRewardGold * UICtlGlobal.FinishNormalMul);
    }
    /// <summary>
    /// Reward-mode counterpart using FinishRewardMul (5). With a 200 snapshot and a shared curGold
    /// of 30, the counter runs 230 to 350 and 350 goes to SetGold.
    /// </summary>
    public void BuySuccessMul()
    {
        useDelayGold = false;
        if (EffectTf != null)
        {
            EffectTf.gameObject.SetActive(false);
            EffectTf.gameObject.SetActive(true);
        }
        _goldRewardTxt.text = (UICtlShareData.GetInstance().curGold * UICtlGlobal.FinishRewardMul).ToString();

        UpGoldTxt(curGold + UICtlShareData.GetInstance().curGold, curGold + UICtlShareData.GetInstance().curGold * UICtlGlobal.FinishRewardMul);
        MusicPlayerDataAssist.SetGold(curGold + UICtlShareData.GetInstance().curGold * UICtlGlobal.FinishRewardMul);
    }
}
