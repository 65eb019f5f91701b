/*
 * Runs the in-game HUD and starts and stops the game around it. CreateIt builds three child
 * widgets once: the ball-shooting input, the normal section list and the reward list. Every show
 * path displays only the list that matches isRewardMode. ShowIt resets to a ready state, and
 * Update waits UsePreReadyTime before showing the start button. PlayGame then starts the player,
 * section and camera together. The lists call back through ISectionList and IRewardList and the
 * shooting widget through IShootBall. _shootBallState lets one shot through per attempt until it
 * is set back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UGUI;

public class MusicRunPanel : UIBase, ISectionList, IShootBall, IRewardList
{
    private UIButton _btnPause;
    private UIButton _btnStart;

    private float _curRunTime;
    private bool _isStart;
    private bool _isAgain;

    /*预备*/
    private const bool UsePreReady = true;

    /*投球*/
    private Transform _shotBallNode;
    private ShotBallEventSystem _shotBallEventSystem;

    /*关卡节点*/
    private Transform _sectionListNode;
    private SectionListNicknack _sectionList;

    /*活动关*/
    private Transform _rewardListNode;
    private RewardListNicknack _rewardList;

    /*金币*/
    private Transform _goldTf;
    private Text _goldTxt;
    private UITweenNumberCounter _uiTweenNumberCounter;

    /*手指*/
    private Transform _fingerTf;

    /*幸运*/
    private Transform _luckyTf;
    private Image _luckImg;
    /// <summary>
    /// Folder prefix for the lucky tip sprites chosen in UpLevelSection.
    /// </summary>
    private string ImgPath = "Prefabs/UI/MusicRunPanel/";

    /*金币存储*/
    private int _tempGoldCount;

    /*投球状态*/
    private int _shootBallState;

    /*复活界面延迟*/
    private float _rebornDelayTime;

    public override void CreateIt()
    {
        base.CreateIt();
        _btnPause = transform.Find("BtnPause").gameObject.AddComponent<UIButton>();
        _btnPause.OnBindEventClick(OnButtonClick);
        _btnStart = transform.Find("BtnStart").gameObject.AddComponent<UIButton>();
        _btnStart.OnBindEventClick(OnButtonClick);

        /*金币*/
        _goldTf = transform.Find("GoldNode");
        _goldTxt = _goldTf.Find("Txt").GetComponent<Text>();
        _uiTweenNumberCounter = _goldTxt.GetComponent<UITweenNumberCounter>();

        /*手指*/
        _fingerTf = transform.Find("Finger");

        /*幸运*/
        _luckyTf = transform.Find("LuckyTip");
        _luckImg = _luckyTf.Find("Img").GetComponent<Image>();

        /*投球*/
        _shotBallNode = transform.Find("ShotBallNode");

        // These null checks stop a repeated CreateIt from building duplicate child widgets. Each
        // new widget gets its own CreateIt right away.
        if (_shotBallEventSystem == null)
        {
            _shotBallEventSystem = ShotBallResource.GetShotBall(_shotBallNode);
            _shotBallEventSystem.CreateIt();
        }

        /*关卡节点*/
        _sectionListNode = transform.Find("SectionListNode");

        if (_sectionList == null)
        {
            _sectionList = SectionListResource.GetSectionList(_sectionListNode);
            _sectionList.CreateIt();
        }

        /*活动列表*/
        _rewardListNode = transform.Find("RewardListNode");

        if (_rewardList == null)
        {
            _rewardList = RewardListResource.GetRewardList(_rewardListNode);
            _rewardList.CreateIt();
        }

        _shootBallState = 0;
    }

    public override void ShowIt()
    {
        base.ShowIt();

        // A reward run displays this counter, so its gold display starts at 0.
        _tempGoldCount = 0;

        /*预备状态*/
        _curRunTime = 0;
        // Clearing _isStart restarts the ready countdown that Update runs.
        _isStart = false;
        _isAgain = false;

        // The start button stays hidden until that countdown ends.
        _btnStart.gameObject.SetActive(false);

        /*投球*/
        _shotBallEventSystem.HideIt();

        /*数字*/
        _uiTweenNumberCounter.enabled = false;

        /*手指*/
        _fingerTf.gameObject.SetActive(true);

        /*金币*/
        _goldTf.gameObject.SetActive(true);

        /*幸运*/
        _luckyTf.gameObject.SetActive(false);
        

        // Normal mode shows saved gold, the pause button and the section list for the current game
        // mode. Reward mode hides pause and shows the reward list instead.
        if (!MusicPlayerDataAssist.isRewardMode())
        {
            _goldTxt.text = MusicPlayerData.Instance.gold.ToString();
            _btnPause.gameObject.SetActive(true);

            _rewardList.HideIt();
            _sectionList.ShowIt(this);
            _sectionList.InitSectionData(MusicPlayerData.Instance.gameMode);
        }
        else
        {
            _goldTxt.text = _tempGoldCount.ToString();
            _btnPause.gameObject.SetActive(false);

            _sectionList.HideIt();
            _rewardList.ShowIt(this);
            _rewardList.InitSectionData();
        }

        // Shared per-attempt data is reset and the shot gate reopened before the first attempt.
        UICtlShareData.GetInstance().Init();
        _shootBallState = 0;

        /*Android通讯*/
        SystemAndroidCaller.Instance.MessageNotification("1");

    }

    public override void HideIt()
    {
        // Hiding the panel also hides the section, player and camera through HideGame.
        base.HideIt();

        /*投球*/
        _shotBallEventSystem.HideIt();

        /*关卡列表*/
        _sectionList.HideIt();

        /*活动列表*/
        _rewardList.HideIt();

        /*游戏*/
        HideGame();
    }

    /*获取幸运值*/
    public void UpLevelSection()
    {
        /*随机图片*/
        _luckImg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + "lucky" + Random.Range(1, 11));

        // The sprite picked just above is one of lucky1 to lucky10, because Random.Range(1, 11)
        // excludes 11.
        _luckyTf.gameObject.SetActive(true);

        // Progress moves forward on whichever list is active in the current mode.
        if (!MusicPlayerDataAssist.isRewardMode())
        {
            _sectionList.UpSectionList();
        }
        else
        {
            _rewardList.UpRewardList();
        }
    }

    public void UpRewardLevelSection()
    {
        // Outside reward mode this call does nothing.
        if (MusicPlayerDataAssist.isRewardMode())
        {
            _rewardList.UpRewardList();
            
        }
    }

    /*更新金币数值*/
    private void UpGoldTxt(int from, int to)
    {
        _uiTweenNumberCounter.ResetToBeginning();
        _uiTweenNumberCounter.from = (uint)from;
        _uiTweenNumberCounter.to = (uint)to;
        _uiTweenNumberCounter.Play();
    }

    /*按钮点击*/
    public void OnButtonClick(GameObject go)
    {
        // Pause leaves the run: the panel hides, which hides the game too, and the main panel
        // opens.
        if (go.Equals(_btnPause.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            HideIt();
            UIManagerCtl.Instance.GetPanel("MusicMainPanel").ShowIt();

        }else if (go.Equals(_btnStart.gameObject))
        {
            // Starting hides the button and the finger hint. The gold display stays visible only
            // in reward mode.
            _btnStart.gameObject.SetActive(false);
            _fingerTf.gameObject.SetActive(false);

            if (!MusicPlayerDataAssist.isRewardMode())
            {
                _goldTf.gameObject.SetActive(false);
            }
            else
            {
                _goldTf.gameObject.SetActive(true);
            }

            PlayGame();

        }
    }

    private void Update()
    {
        /*预备状态判断*/
        if (!_isStart)
        {
            // Seconds add up while the game has not started. For example, with a ready time of
            // 1.5, about 90 frames pass at 60 fps.
            _curRunTime += Time.deltaTime;
            if(_curRunTime > UICtlGlobal.UsePreReadyTime)
            {
                _curRunTime = 0;
                _isStart = true;

                // Without _isAgain the player must tap start; with it, play begins at once.
                if (!_isAgain)
                {
                    _btnStart.gameObject.SetActive(true);
                }else
                {
                    PlayGame();
                }
            }
        }

        /*复活界面延迟*/
        if (UICtlShareData.GetInstance().rebornPanelDelay)
        {
            // While shared data sets rebornPanelDelay, time adds up until RebornPanelShowDelay.
            // Then the flag is cleared and GameFailureDelay runs once.
            _rebornDelayTime += Time.deltaTime;
            if (_rebornDelayTime >= UICtlGlobal.RebornPanelShowDelay)
            {
                _rebornDelayTime = 0;
                UICtlShareData.GetInstance().rebornPanelDelay = false;
                EnvSectionAssist.GameFailureDelay();
            }
        }
        else
        {
            // Any frame without the flag zeroes the timer, so each delay is measured from zero.
            _rebornDelayTime = 0;
        }

		/*值跟随*/
		if (MusicPlayerDataAssist.isRewardMode ()) {
            // In reward mode the gold text follows the shared curGold every frame and is rewritten
            // only when the text differs.
            if (!_goldTxt.text.Equals(UICtlShareData.GetInstance().curGold.ToString()))
            {
                _goldTxt.text = UICtlShareData.GetInstance().curGold.ToString();
            }
				
		}
    }

    /*临时-关闭游戏*/
    private void HideGame()
    {
        EnvSection.HideIt();
        MusicPlayerRun.HideIt();
        MusicCamera.HideIt();
    }

    /*临时-开始游戏*/
    private void PlayGame()
    {
        // The shot widget receives this panel as its IShootBall target before the player, section
        // and camera start.
        _shotBallEventSystem.ShowIt(this);
        MusicPlayerRun.PlayIt();
        EnvSection.PlayIt();
        MusicCamera.PlayIt();
    }

    private void StopGame()
    {
        MusicPlayerRun.StopIt();
        EnvSection.StopIt();
        MusicCamera.StopIt();
    }

    /*复活调用*/
    public void Reborn()
    {
        // Reborn only reopens the shot gate here.
        _shootBallState = 0;
    }

    /*重新开始调用*/
    public void Restart()
    {
        _shootBallState = 0;

        // Restart clears the lucky tip and shared data, then rebuilds whichever list the mode uses
        // before moving the player and camera.
        _luckyTf.gameObject.SetActive(false);
        UICtlShareData.GetInstance().Init();

        if (!MusicPlayerDataAssist.isRewardMode())
        {
            _rewardList.HideIt();
            _sectionList.ShowIt(this);
            _sectionList.InitSectionData(MusicPlayerData.Instance.gameMode);
        }else
        {
            _sectionList.HideIt();
            _rewardList.ShowIt(this);
            _rewardList.InitSectionData();
        }

        // The player and camera return to the same start offset before the section is rebuilt
        // around the player.
        MusicPlayerRun.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);
        MusicCamera.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);

        // The rebuilt section is the one GetSectionLevel reports. Play resumes at once, without
        // the ready countdown.
        int sectionIndex = MusicPlayerDataAssist.GetSectionLevel();
        EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), sectionIndex);
        MusicCamera.ShowIt(MusicPlayerRun.GetPlayer());

        PlayGame();
    }

    /*关卡失败*/
    public void FailureSection()
    {
        // Only the normal section list responds to a failure here.
        _sectionList.HalfSection();
    }

    /*下一个目标*/
    public void NextLevel()
    {
        /*失败计数*/
        _shootBallState = 0;

        UICtlShareData.GetInstance().Init();

        // Normal mode calls SetLevel before GetSectionLevel, so the index read reflects that call.
        // Reward mode shows gold, hides pause and rebuilds the reward list.
        if (!MusicPlayerDataAssist.isRewardMode())
        {
            _goldTf.gameObject.SetActive(false);
            _btnPause.gameObject.SetActive(true);

            _luckyTf.gameObject.SetActive(false);
            MusicPlayerDataAssist.SetLevel();

            _rewardList.HideIt();
            _sectionList.ShowIt(this);
            _sectionList.InitSectionData(MusicPlayerData.Instance.gameMode);
            MusicPlayerRun.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);
            MusicCamera.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);

            int sectionIndex = MusicPlayerDataAssist.GetSectionLevel();
            EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), sectionIndex);
            MusicCamera.ShowIt(MusicPlayerRun.GetPlayer());
            PlayGame();

        }
        else
        {
            _goldTf.gameObject.SetActive(true);
            _btnPause.gameObject.SetActive(false);

            _luckyTf.gameObject.SetActive(false);

            _sectionList.HideIt();
            _rewardList.ShowIt(this);
            _rewardList.InitSectionData();

            MusicPlayerRun.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);
            MusicCamera.SetPosition(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);

            // Reward runs always load section index 0.
            EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), 0);
            MusicCamera.ShowIt(MusicPlayerRun.GetPlayer());
            PlayGame();
        }
    }

    /*创建当前目标道路*/
    public void Section_ToCreateRoad()
    {
        // The section list asks for the next road: the goal sound plays and EnvSection builds the
        // road.
        UIManagerCtl.Instance.PlayAudio("goal");
        EnvSection.CreateSectionRoad();
    }

    /*下一个目标*/
    public void Section_ToNext()
    {
        // Moving on hides the lucky tip, advances the player, sets the camera's change timing and
        // reopens the shot gate.
        _luckyTf.gameObject.SetActive(false);

        MusicPlayerRun.NextSection();
        MusicCamera.SetChangeTime();

        /*失败计数*/
        _shootBallState = 0;
    }

    /*完成盛典*/
    public void Section_FinishLevel()
    {
        // Finishing a normal level opens the finish panel without hiding this one.
        UIManagerCtl.Instance.GetPanel("MusicFinishPanel").ShowIt();
    }

    /*奖励增加*/
    public void Section_ToFinish()
    {
        UIManagerCtl.Instance.PlayAudio("win");
    }

    
    /*投球-I*/
    public void SetShootBallDirection(Vector3 direction)
    {
        // Each aim update passes the player's current position with the direction, so aiming
        // follows the moving player.
        EnvSectionAssist.ControllBall(MusicPlayerRun.GetPlayer().transform.position, direction);
    }
    /*投球-II*/
    public void SetShootBallEnd()
    {
        // Only the first touch end per attempt shoots. Later ones are ignored until
        // _shootBallState returns to 0.
        if (_shootBallState == 0)
        {
            _shootBallState = 1;
            EnvSectionAssist.ShootBall();
        }

    }

    #region 活动关---------------------
    public void Reward_ToCreateRoad()
    {
        // Reward levels only play the goal sound here; no road is built.
        UIManagerCtl.Instance.PlayAudio("goal");
    }

    public void Reward_ToNext()
    {
        // Reward stages carry on through GameReborn rather than a new section, and then the shot
        // gate reopens.
        _luckyTf.gameObject.SetActive(false);

        EnvSectionAssist.GameReborn();
        /*失败计数*/
        _shootBallState = 0;
    }

    public void Reward_FinishLevel()
    {
        /*暂停时-金币显示*/
        _goldTf.gameObject.SetActive(false);

        /*关卡面板-隐藏*/
        _rewardList.HideIt();

        /*活动关卡-结束*/
        UIManagerCtl.Instance.GetPanel("MusicFinishPanel").ShowIt();
    }

    public void Reward_ToFinish()
    {
        UIManagerCtl.Instance.PlayAudio("win");
    }
    #endregion
}
