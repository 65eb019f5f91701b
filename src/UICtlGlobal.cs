/*
 * Shared constants for the UI: timings in seconds, reward amounts and multipliers, unlock and
 * level thresholds, mode speeds, and the string keys the panels pass to GetPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICtlGlobal

{
    /// <summary>
    /// Seconds the first panel waits before showing the loading panel.
    /// </summary>
    public const float DefaultFirstLoadingTime = 2.0f;

    public const float UsePreReadyTime = 0.5f;

    public const bool UsePreReadyTimeAni = false;

    public const int UiMaxLevel = 11;

    public const int RewardMaxInit = 5;
    public const int RewardMaxSectionTime = 2;
    public const int RewardMaxLevelTime = 2;
    public const bool RewardUseFixedSection = true;
    public const int RewardFixedSectionCount = 3; 
    public static Vector3 RewardInitPosV3 = new Vector3(0,-180,0); 
    public static Vector3 RewardBgInitPosV3 = new Vector3(0, -180, 0);   

    /// <summary>
    /// A normal run that finishes on this level does not switch the next run into reward mode.
    /// </summary>
    public const int RewardLevel = 0;

    public const int SectionUiTextHeight = -200;
    public const int SectionUiTextOffsetX = 100;

    public const int SectionMaxInit = 5;
    public const int SectionMaxSectionTime = 2;
    public const int SectionMaxLevelTime = 2;
    public const bool SectionUseFixedSection = true;
    public const int SectionFixedSectionCount = 5;
    public static Vector3 SectionInitPosV3 = new Vector3(0, -180, 0);

    public const int MaxScrollViewCount = 12; 


    /// <summary>
    /// Panel keys used with UIManagerCtl.GetPanel; each one matches its panel class name.
    /// </summary>
    public const string MusicFirstPanel = "MusicFirstPanel";
    public const string MusicLoadingPanel = "MusicLoadingPanel";
    public const string MusicMainPanel = "MusicMainPanel";
    public const string MusicRunPanel = "MusicRunPanel";
    public const string MusicSettingPanel = "MusicSettingPanel";
    public const string MusicPausePanel = "MusicPausePanel";
    public const string MusicFinishPanel = "MusicFinishPanel";
    public const string MusicGuidePanel = "MusicGuidePanel";
    public const string MusicFailurePanel = "MusicFailurePanel";
    public const string MusicRebornPanel = "MusicRebornPanel";
    public const string MusicTipPanel = "MusicTipPanel";
    public const string MusicShopPanel = "MusicShopPanel";
    public const string MusicExitPanel = "MusicExitPanel";

    public const int RandomLuckyCount = 10; 
    /// <summary>
    /// The gameLevel needed before the main menu lets the game mode be changed.
    /// </summary>
    public const int UnlockLevel = 5;

    public const float RebornPanelShowDelay = 1.2f; 
    public const float RebornCountDownTime = 5f;

    public const int RebornRestartADMax = 8;

    // dalay time
    public const float DelayContinueTime = 2f;
    /// <summary>
    /// Seconds before the finish panel credits gold; the continue button waits DelayContinueTime
    /// instead.
    /// </summary>
    public const float DelayGoldTime = 1f;
    
    /// <summary>
    /// Base gold for finishing a normal run, doubled to 100 by FinishNormalMul.
    /// </summary>
    public const int FinishRewardGold = 50; 

    // section
    public const string LevelZeroName = "指引引导关";
    public const string LevelZeroHellName = "地狱引导关";
    public const int FinishNormalMul = 2; 
    /// <summary>
    /// Reward-mode multiplier: the shared curGold is multiplied by 5 when the offer succeeds.
    /// </summary>
    public const int FinishRewardMul = 5;


    public const int RewardAdGold = 300; 


    public static readonly List<string> UIRoleIdleAniName = new List<string>(){ "Idle1","Idle2","Idle3","Idle4"};

    /// <summary>
    /// Values written to UICtlShareData.ModeSpeed, the first for game mode 0 and the second for any
    /// other mode.
    /// </summary>
    public const float NormalSpeed = 1f;
    public const float HellSpeed = 1.5f; 

    public const string ShootInEffect = "2031";
    public const int VictoryCount = 2;

}
