/*
 * Drives the main menu and the panels opened from it, checking their effects through the screen,
 * the saved file, the sounds and the keepers on the track. Each Fact hands a static scenario to
 * Fresh.Run, so each starts from a new program's static state. Most scenarios call
 * Game.StartToMenu, tap buttons by path with Device.Tap and assert right after the tap. The switch
 * test runs two scenarios in a row that share nothing but a save folder, whose path Menu.Keep and
 * Menu.Kept pass between them through the process environment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, its settings drop-down and mode, the back key, the panels a caller opens by name
/// and the sound effects, through the real panels and the saved player data.
/// </summary>
public class MenuTests
{
    [Fact]
    public void ModeButtonShowsTheTipBelowTheUnlockLevelAndSwitchesToHellModeFromIt() => Fresh.Run(ModeScenario);

    static void ModeScenario()
    {
        Game.StartToMenu();
        // SetLevel is called UnlockLevel - 1 times, so the player is still one call short of the
        // level the mode needs. The first tap must show the tip and leave gameMode at 0, and the
        // single extra SetLevel before the second tap is what lets that tap switch.
        for (int i = 1; i < UICtlGlobal.UnlockLevel; i++) MusicPlayerDataAssist.SetLevel();
        // Menu.Keepers searches a 1000-unit sphere around the player, so no keepers may stand
        // anywhere near the start track before hell mode.
        Assert.Empty(Menu.Keepers());

        Device.Tap("MusicMainPanel/BtnMode");
        Assert.True(Device.IsOpen(UICtlGlobal.MusicTipPanel));
        // Game.Saved returns the value as JSON text, so the number 0 reads as "0"; the tap that
        // only opened the tip must not have written a new mode.
        Assert.Equal("0", Game.Saved("gameMode"));
        Device.Tap("MusicTipPanel/BtnSure");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicTipPanel));

        MusicPlayerDataAssist.SetLevel();
        Device.Tap("MusicMainPanel/BtnMode");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicTipPanel));
        Assert.Equal("1", Game.Saved("gameMode"));
        // The switch must reach both the saved file ("1") and the shared ModeSpeed that the
        // keepers read.
        Assert.Equal(UICtlGlobal.HellSpeed, UICtlShareData.GetInstance().ModeSpeed);
        Assert.True(Device.Find("MusicMainPanel/Logo/HellModeIcon") != null);
        Assert.Equal("normalit", Menu.Sprite("MusicMainPanel/BtnMode"));
        Assert.Equal("startgame1", Menu.Sprite("MusicMainPanel/BtnStart"));
        // The track was rebuilt at the level reached, whose keepers move at hell speed.
        List<EnvAiGoalkeeper2> keepers = Menu.Keepers();
        Assert.NotEmpty(keepers);
        Assert.All(keepers, keeper => Assert.Equal(UICtlGlobal.HellSpeed, keeper.animator.speed));

        // A third tap toggles back, and every keeper found must then move at NormalSpeed again.
        Device.Tap("MusicMainPanel/BtnMode");
        Assert.Equal("0", Game.Saved("gameMode"));
        Assert.True(Device.Find("MusicMainPanel/Logo/NormalModeIcon") != null);
        Assert.All(Menu.Keepers(), keeper => Assert.Equal(UICtlGlobal.NormalSpeed, keeper.animator.speed));
    }

    [Fact]
    public void SettingButtonOpensAndClosesTheDropDown() => Fresh.Run(SettingDropDownScenario);

    static void SettingDropDownScenario()
    {
        Game.StartToMenu();
        Device.Tap("BtnGroup/BtnSetting");
        // LastTrigger reads only the newest animator trigger, so each of the three taps is checked
        // by what it set last; Open, Close, Open shows that the button alternates.
        Assert.Equal("Open", Menu.LastTrigger("MusicMainPanel/BtnGroup"));
        Assert.True(Device.Find("MusicMainPanel/SettingBg") != null);

        Device.Tap("BtnGroup/BtnSetting");
        Assert.Equal("Close", Menu.LastTrigger("MusicMainPanel/BtnGroup"));
        // Device.Find gives null once the setting background is hidden, so the drop-down's close
        // is seen as a missing object.
        Assert.True(Device.Find("MusicMainPanel/SettingBg") == null);

        Device.Tap("BtnGroup/BtnSetting");
        Assert.Equal("Open", Menu.LastTrigger("MusicMainPanel/BtnGroup"));
    }

    [Fact]
    public void MusicAndVibrationSwitchesStopAndStartTheMusicAndAreKeptAfterARestart()
    {
        // The second scenario sees only the save folder left by the first, so the switches can
        // survive only through the save file, as in a new start of the game.
        Fresh.Run(SwitchOffScenario);
        Fresh.Run(RestartWithSwitchesOffScenario);
    }

    static void SwitchOffScenario()
    {
        // The folder is kept before the taps; the taps write into the save file inside it, which
        // the restart then reads.
        Menu.Keep("switches", Game.StartToMenu());
        Assert.True(Game.Sound("bgm").isPlaying);

        Device.Tap("BtnGroup/BtnMusic");
        Device.Tap("BtnGroup/BtnVibration");
        Assert.False(Game.Sound("bgm").isPlaying);
        Assert.Equal("musicoff", Menu.Sprite("BtnGroup/BtnMusic"));
        Assert.Equal("vibrationoff", Menu.Sprite("BtnGroup/BtnVibration"));
    }

    static void RestartWithSwitchesOffScenario()
    {
        Game.StartIn(Menu.Kept("switches"));
        // Game.Sound gives null until the game makes the sound, so after a restart with music off,
        // either no bgm object or a stopped one counts as off.
        Assert.True(Game.Sound("bgm") == null || !Game.Sound("bgm").isPlaying);
        Assert.Equal("musicoff", Menu.Sprite("BtnGroup/BtnMusic"));
        Assert.Equal("vibrationoff", Menu.Sprite("BtnGroup/BtnVibration"));

        Device.Tap("BtnGroup/BtnMusic");
        Device.Tap("BtnGroup/BtnVibration");
        Assert.True(Game.Sound("bgm").isPlaying);
        Assert.Equal("1", Game.Saved("music"));
        Assert.Equal("1", Game.Saved("vibration"));
    }

    [Fact]
    public void BackKeyOpensTheExitPanelWhoseCancelClosesItAndExitQuits() => Fresh.Run(ExitScenario);

    static void ExitScenario()
    {
        Game.StartToMenu();
        Device.Back();
        Assert.True(Device.IsOpen(UICtlGlobal.MusicExitPanel));
        Device.Tap("MusicExitPanel/BtnCancel");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicExitPanel));
        // Quitting is read from Engine.QuitRequested, so Cancel must leave it false and only Exit
        // may set it, while the test process carries on.
        Assert.False(Engine.QuitRequested);

        Device.Back();
        Device.Tap("MusicExitPanel/BtnExit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PausePanelGoesOnAgainOrToTheMenuAndFailurePanelGoesToTheMenu() => Fresh.Run(PauseAndFailureScenario);

    static void PauseAndFailureScenario()
    {
        Game.StartToMenu();
        Game.ToRunScreen();
        // The pause panel is fetched once and shown directly with ShowIt three times, each from
        // the state the previous button left.
        UIBase pause = UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicPausePanel);

        pause.ShowIt();
        Device.Tap("MusicPausePanel/BtnContinue");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicPausePanel));
        // ShotBallArea being found means Continue returned to the running screen.
        Assert.True(Device.Find("ShotBallArea") != null);

        // Again shows the run afresh: the start button comes back after the ready delay.
        pause.ShowIt();
        Device.Tap("MusicPausePanel/BtnAgain");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicPausePanel));
        Device.Seconds(1);
        // One second matches the default ready delay used by Game.ToRunScreen.
        Assert.True(Device.Find("MusicRunPanel/BtnStart") != null);

        pause.ShowIt();
        Device.Tap("MusicPausePanel/BtnMainPanel");
        // OpenPanelNames drops "(Clone)", so the comparison demands that the main menu be the only
        // panel left open.
        Assert.Equal(new[] { UICtlGlobal.MusicMainPanel }, Menu.OpenPanelNames());

        Device.Tap("MusicMainPanel/BtnStart");
        UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicFailurePanel).ShowIt();
        Device.Tap("MusicFailurePanel/BtnClose");
        Assert.Equal(new[] { UICtlGlobal.MusicMainPanel }, Menu.OpenPanelNames());
    }

    [Fact]
    public void SettingPanelSwitchesMusicAndSoundAndKeepsThem() => Fresh.Run(SettingPanelScenario);

    static void SettingPanelScenario()
    {
        Game.StartToMenu();
        UIBase setting = UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicSettingPanel);
        setting.ShowIt();
        // ActiveChildren lists only active children, so exactly one of On and Off must show on
        // each button.
        Assert.Equal(new[] { "On" }, Game.ActiveChildren("MusicSettingPanel/BtnMusic"));
        Assert.Equal(new[] { "On" }, Game.ActiveChildren("MusicSettingPanel/BtnAudio"));

        Device.Tap("MusicSettingPanel/BtnMusic");
        Device.Tap("MusicSettingPanel/BtnAudio");
        Assert.Equal(new[] { "Off" }, Game.ActiveChildren("MusicSettingPanel/BtnMusic"));
        Assert.Equal(new[] { "Off" }, Game.ActiveChildren("MusicSettingPanel/BtnAudio"));
        Assert.Equal("0", Game.Saved("music"));
        Assert.Equal("0", Game.Saved("audio"));
        Assert.False(Game.Sound("bgm").isPlaying);
        // Music is turned back on while sound stays off, so the click check below runs with sound
        // alone off.
        Device.Tap("MusicSettingPanel/BtnMusic");
        Assert.True(Game.Sound("bgm").isPlaying);
        Device.Tap("MusicSettingPanel/BtnClose");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicSettingPanel));

        // With sound off, a tap on the menu plays no click.
        Device.Tap("BtnGroup/BtnSetting");
        // No Audio_click object may exist at all, which Game.Sound reports as null.
        Assert.True(Game.Sound("click") == null);
    }

    [Fact]
    public void GuidePanelShowsTheStepItIsGivenAndClosesOnZero() => Fresh.Run(GuideScenario);

    static void GuideScenario()
    {
        Game.StartToMenu();
        UIBase guide = UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicGuidePanel);
        // The step goes in as a string through SetData before ShowIt, and one frame runs before
        // the children are read.
        guide.SetData("1");
        guide.ShowIt();
        Device.Frames(1);
        Assert.Equal(new[] { "Guide1" }, Game.ActiveChildren("MusicGuidePanel"));

        guide.SetData("2");
        guide.ShowIt();
        Device.Frames(1);
        Assert.Equal(new[] { "Guide2" }, Game.ActiveChildren("MusicGuidePanel"));

        guide.SetData("0");
        guide.ShowIt();
        Device.Frames(1);
        // Step "0" makes the panel close itself rather than show a child.
        Assert.False(Device.IsOpen(UICtlGlobal.MusicGuidePanel));
    }

    [Fact]
    public void EffectsPlayOnce() => Fresh.Run(AudioScenario);

    static void AudioScenario()
    {
        Game.StartToMenu();
        Device.Tap("BtnGroup/BtnSetting");
        AudioSource click = Game.Sound("click");
        // Playing now with loop off is what "once" means here; the clip is matched by name.
        Assert.True(click.isPlaying && !click.loop);
        Assert.Equal("click", click.clip.name);
    }
}

/// <summary>
/// Helpers of MenuTests and ShopTests: hands a save folder on to a later start, and reads the
/// screen and the keepers on the track.
/// </summary>
static class Menu
{
    /// <summary>
    /// Hands a save folder on to the next start of the program (a later Fresh.Run scenario, which
    /// shares no static state) through the process's environment.
    /// </summary>
    public static void Keep(string name, string folder)
    {
        // Environment variables belong to the process, not to a load context, so the value
        // outlives the context Fresh.Run unloads. Kept returns null for a name never kept.
        Environment.SetEnvironmentVariable("MUSICRUN_TESTS_" + name, folder);
    }

    public static string Kept(string name)
    {
        return Environment.GetEnvironmentVariable("MUSICRUN_TESTS_" + name);
    }

    public static string Sprite(string path)
    {
        // A missing object or Image makes this throw, so a wrong path fails the test with an
        // exception rather than a null name.
        return Device.Find(path).GetComponent<Image>().overrideSprite.name;
    }

    public static string LastTrigger(string path)
    {
        List<string> triggers = Device.Find(path).GetComponent<Animator>().Triggers;
        // An empty trigger list throws here, so a control that never got a trigger fails the test.
        return triggers[triggers.Count - 1];
    }

    public static List<string> OpenPanelNames()
    {
        // Instantiated panels carry "(Clone)" in their names; stripping it lets them compare with
        // the UICtlGlobal names.
        return Device.OpenPanels.ConvertAll(panel => panel.name.Replace("(Clone)", ""));
    }

    /// <summary>The keepers on the track (found as EnvSectionAssist finds them).</summary>
    public static List<EnvAiGoalkeeper2> Keepers()
    {
        var keepers = new List<EnvAiGoalkeeper2>();
        // Only colliders on the AI layer pass the mask (for layer 8 it would be 1 << 8 = 256).
        // Each collider's EnvGoalKeeperTrigger leads through TriggerParent to the keeper itself.
        foreach (Collider collider in Physics.OverlapSphere(MusicPlayerRun.GetPlayer().transform.position, 1000f, 1 << EnvSectionGlobalData.AiLayer))
        {
            keepers.Add(collider.GetComponent<EnvGoalKeeperTrigger>().TriggerParent.GetComponent<EnvAiGoalkeeper2>());
        }
        return keepers;
    }
}
