/*
 * Main menu and idle scene. ShowIt starts the bgm, sets the shared ModeSpeed from the saved game
 * mode, and builds the player, camera, shadow and track section. It then refreshes every button
 * image from MusicPlayerData, starts the player, section and camera, and registers for data
 * callbacks; HideIt unregisters. The start button hands off to the run panel. Once gameLevel
 * reaches UnlockLevel, the mode button calls SetGameMode and rebuilds the section. The setting,
 * music, vibration and shop buttons update their saved flags and images.
 */
using UnityEngine;
using System;
using KT.UI;
using UnityEngine.UI;
using KT;

public class MusicMainPanel : UIBase,IUICallBack
{
    private UIButton _btnStart;
    private UIButton _btnSetting;
    private UIButton _btnMode;
    /// <summary>
    /// Shop button that plays animations instead of hiding; see AnimationButton.
    /// </summary>
    private AnimationButton _btnShop;
    private UIButton _btnVibration;
    private UIButton _btnMusic;

    private Image _gameModeImg;
    private Image _gameStartImg;
    private Image _musicImg;
    private Image _vibrationImg;

    public Transform SettingBg; 
    public Animator SettingAni;

    private string ImgPath = "Prefabs/UI/MusicMainPanel/";

    /// <summary>
    /// Settings menu state: 0 idle, 1 open, 2 closed after being open. ShowIt resets it to 0.
    /// </summary>
    private int _settingMode; 
    public Transform NormalModeIcon;
    public Transform HellModeIcon;


	public MusicMainPanel()
	{

	}

    public override void CreateIt()
    {
        base.CreateIt();

        _btnStart = transform.Find("BtnStart").gameObject.AddComponent<UIButton>();
        _btnStart.OnBindEventClick(OnButtonClick);
        _btnSetting = transform.Find("BtnGroup/BtnSetting").gameObject.AddComponent<UIButton>();
        _btnSetting.OnBindEventClick(OnButtonClick);
        _btnMode = transform.Find("BtnMode").gameObject.AddComponent<UIButton>();
        _btnMode.OnBindEventClick(OnButtonClick);
        _btnShop = transform.Find("BtnShop").gameObject.AddComponent<AnimationButton>();
        // Only the shop button needs CreateIt, which caches its Animator before UpShopImage fires
        // triggers on it.
        _btnShop.CreateIt();
        _btnShop.OnBindEventClick(OnButtonClick);
        _btnMusic = transform.Find("BtnGroup/BtnMusic").gameObject.AddComponent<UIButton>();
        _btnMusic.OnBindEventClick(OnButtonClick);
        _btnVibration = transform.Find("BtnGroup/BtnVibration").gameObject.AddComponent<UIButton>();
        _btnVibration.OnBindEventClick(OnButtonClick);

        _gameModeImg = _btnMode.GetComponent<Image>();
        _gameStartImg = _btnStart.GetComponent<Image>();
        _musicImg = _btnMusic.GetComponent<Image>();
        _vibrationImg = _btnVibration.GetComponent<Image>();

    }

    public override void ShowIt()
    {
        base.ShowIt();

        UIManagerCtl.Instance.PlayMusic("bgm");

        // ModeSpeed is set here and again on start and on mode changes: 1 for normal (mode 0) and
        // 1.5 for any other mode.
        if (MusicPlayerData.Instance.gameMode == 0)
        {
            UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.NormalSpeed;
        }
        else
        {
            UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.HellSpeed;
        }

        _settingMode = 0;

        // Order matters: the camera is given the player created here and the shadow is given that
        // camera, so each must exist before the next.
        MusicPlayerRun.CreateIt(MusicPlayerData.Instance.selectRole);
        MusicCamera.CreateIt();
        MusicCamera.ShowIt(MusicPlayerRun.GetPlayer());

        EnvFastShadow.InitResource();
        EnvFastShadow.ShowIt(MusicCamera.GetCamera());

        UpGameLogoImage();
        UpGameModeImage();
        UpGameStartImage();
        UpSettingImage();
        // UpMusicImage also applies the saved music flag, so with music off it stops the bgm
        // started at the top of ShowIt.
        UpMusicImage();
        UpVibrationImage();
        UpShopImage();

        // get section level
        int curSectionLevel = 0;
        // reward section
        if (!MusicPlayerDataAssist.isRewardMode() )
        {
            // Normal runs continue from the saved section level; reward runs start at section 0.
            curSectionLevel  = MusicPlayerDataAssist.GetSectionLevel();
           
        }
        else
        {
            curSectionLevel = 0;
        }

        EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), curSectionLevel);

        MusicPlayerRun.PlayIt();
        EnvSection.PlayIt();

        MusicCamera.PlayIt();

        // Registration lets PlayerDataCallBack refresh the shop button while the menu is visible.
        UICallBackManager.Instance.RegisterNotify(this);
    }

    public override void HideIt()
    {
        base.HideIt();
        UICallBackManager.Instance.UnRegisterNotify(this);
    }
    void Update()
    {
        // On Android the back key arrives as Escape, so pressing back on the menu calls QuitGame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SystemAndroidCaller.Instance.QuitGame();
        }
    }

    private void UpShopImage()
    {
        // The shop button plays its Action animation when GetLockMiniGold is true and idles
        // otherwise.
        if (MusicPlayerDataAssist.GetLockMiniGold())
        {
            _btnShop.ShowIt();
        }
        else
        {
            _btnShop.HideIt();
        }
    }

    private void UpGameLogoImage()
    {
        if (MusicPlayerData.Instance.gameMode == 0)
        {
            NormalModeIcon.gameObject.SetActive(true);
            HellModeIcon.gameObject.SetActive(false); 
        }
        else
        {
            NormalModeIcon.gameObject.SetActive(false); 
            HellModeIcon.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// The mode button shows lockit while gameLevel is below UnlockLevel (5). Otherwise it shows
    /// the other mode's image: hellit while in mode 0, normalit in any other mode.
    /// </summary>
    private void UpGameModeImage()
    {
        string imgUrl = string.Empty;

        if (MusicPlayerData.Instance.gameLevel >= UICtlGlobal.UnlockLevel)
        {
            if (MusicPlayerData.Instance.gameMode != 0)
            {
                imgUrl = "normalit";
            }
            else
            {
                imgUrl = "hellit";
            }
        }
        else
        {
            imgUrl = "lockit";
        }
        
        _gameModeImg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + imgUrl);
    }

    private void UpGameStartImage()
    {
        string imgUrl = MusicPlayerData.Instance.gameMode == 0 ? "startgame0" : "startgame1"; 
        _gameStartImg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + imgUrl);
    }

    /// <summary>
    /// For states 0–2 the switch sets the background again, so it ends up visible only in state 1,
    /// along with the matching Idle, Open or Close trigger.
    /// </summary>
    private void UpSettingImage()
    {
        if (_settingMode != 2)
        {
            SettingBg.gameObject.SetActive(false);
        }
        else
        {
             SettingBg.gameObject.SetActive(true);
        }

        switch (_settingMode)
        {
            case 0: 
                SettingBg.gameObject.SetActive(false); 
                SettingAni.SetTrigger("Idle");
            break;
            case 1:
                SettingBg.gameObject.SetActive(true);
                SettingAni.SetTrigger("Open");
            break;
            case 2:
                SettingBg.gameObject.SetActive(false);
                SettingAni.SetTrigger("Close");
            break;
        }
    }

    /// <summary>
    /// The music flag drives both sound effects and music through UseAudio and UseMusic. A value of
    /// 0 also stops playback, and any other value starts the bgm again.
    /// </summary>
    private void UpMusicImage()
    {
         
        string imgUrl = MusicPlayerData.Instance.music == 0 ? "musicoff" : "musicon";
        _musicImg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + imgUrl);

        if (MusicPlayerData.Instance.music == 0)
        {
			UIManagerCtl.Instance.UseAudio(MusicPlayerData.Instance.music);

			UIManagerCtl.Instance.UseMusic(MusicPlayerData.Instance.music);
			UIManagerCtl.Instance.StopMusic();
        }
        else
        {
			UIManagerCtl.Instance.UseAudio(MusicPlayerData.Instance.music);

			UIManagerCtl.Instance.UseMusic(MusicPlayerData.Instance.music);
            UIManagerCtl.Instance.PlayMusic("bgm");
        }  
    }

    private void UpVibrationImage()
    {
        string imgUrl = MusicPlayerData.Instance.vibration == 0 ? "vibrationoff" : "vibrationon";
        _vibrationImg.overrideSprite = EnvGameResLoad.GetSprite(ImgPath + imgUrl);
    }

    private void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnStart.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");

            // fix speed
            if (MusicPlayerData.Instance.gameMode == 0)
            {
                // Speed is reapplied before leaving the menu, and the goalkeeper animators are
                // refreshed to match it.
                UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.NormalSpeed;
                EnvSectionAssist.RefreshGoalKeeper_AnimatorSpeed();
            }
            else
            {
                UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.HellSpeed;
                EnvSectionAssist.RefreshGoalKeeper_AnimatorSpeed();
            }

            // HideIt unregisters the callback before the run panel takes over.
            HideIt();
            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicRunPanel).ShowIt();
        }
        else if (go.Equals(_btnSetting.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            // Taps cycle 0→1→2→1→2: the first tap opens the menu, and later taps alternate between
            // close and open.
            if (_settingMode == 1)
            {
                _settingMode = 2;
            }
            else if (_settingMode != 1)
            {
                _settingMode = 1;
            }
            UpSettingImage();
        }
        else if (go.Equals(_btnMode.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            // Below UnlockLevel (5), a tip panel is shown and the mode stays unchanged.
            if (MusicPlayerData.Instance.gameLevel < UICtlGlobal.UnlockLevel)
            {
                UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicTipPanel).ShowIt();

            }
            else
            {
                // After SetGameMode, the three mode-dependent images are refreshed, then ModeSpeed
                // and the section are rebuilt for the new mode.
                MusicPlayerDataAssist.SetGameMode();

                UpGameLogoImage();
                UpGameModeImage();
                UpGameStartImage();


                

                // check mode when change
                // fix speed
                if (MusicPlayerData.Instance.gameMode == 0)
                {
                    UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.NormalSpeed;
                    EnvSectionAssist.RefreshGoalKeeper_AnimatorSpeed();
                    // The section is rebuilt as ShowIt builds it: GetSectionLevel gives index 0 in
                    // reward mode.
                    EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), MusicPlayerDataAssist.GetSectionLevel());
                    EnvSection.PlayIt();
                }
                else
                {
                    UICtlShareData.GetInstance().ModeSpeed = UICtlGlobal.HellSpeed;
                    EnvSectionAssist.RefreshGoalKeeper_AnimatorSpeed();
                    EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), MusicPlayerDataAssist.GetSectionLevel());
                    EnvSection.PlayIt();


                }
            }

        }
        else if (go.Equals(_btnShop.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicShopPanel).ShowIt();
        }
        else if (go.Equals(_btnVibration.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click"); 
            MusicPlayerDataAssist.SetVibration();
            UpVibrationImage();
        }
        else if (go.Equals(_btnMusic.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            MusicPlayerDataAssist.SetMusic();
            UpMusicImage();
        }


    }

    /// <summary>
    /// Called through the callback registration and refreshes only the shop button.
    /// </summary>
    public void PlayerDataCallBack()
    {
        UpShopImage();
    }


    /// <summary>
    /// UIButton subclass whose ShowIt and HideIt only fire Animator triggers and leave the button
    /// active. CreateIt must run first to cache the Animator.
    /// </summary>
    private class AnimationButton:UIButton
    {
        private Animator _animator;

        public AnimationButton()
        {
            
        }

        public void CreateIt()
        {
            _animator = transform.GetComponent<Animator>();
            _animator.SetTrigger("Idle");
        }

        public void ShowIt()
        {
            _animator.SetTrigger("Action");
        }

        public void HideIt()
        {
            _animator.SetTrigger("Idle");
        }
    }
}
