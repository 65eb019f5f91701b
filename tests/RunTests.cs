/*
 * Drives whole runs of the game through simulated input and checks what each step leaves on
 * screen, in the save and in the scene. Each Fact hands a static scenario to Fresh.Run. A scenario
 * opens the menu at a level through Menu and enters the run screen. It then alternates drags or
 * Game.Shoot calls with Device.Seconds or Device.Frames waits, so timed effects land before the
 * asserts. The helpers at the end read pooled track props (Props, Near), the animator triggers of
 * progress-list nodes (Nodes), UI text and sounds. Positions step by one 68-unit section: the
 * player waits at 12 + 68n with the ball 2 units ahead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The run, each started from the main menu's BtnStart and played by drags on the
/// shot area: a straight drag (540) scores, 460 strikes level 1's first keeper, 300 goes wide,
/// 977 meets level 1's second-section obstacle.
/// </summary>
public class RunTests
{
    [Fact] public void GoalMovesOnToTheNextSection() => Fresh.Run(GoalScenario);
    [Fact] public void FifthGoalFinishesTheLevel() => Fresh.Run(FifthGoalScenario);
    [Fact] public void KeeperMovesDivesFailsOnAGoalAndDiesWhenStruck() => Fresh.Run(KeeperScenario);
    [Fact] public void MissOpensTheRevivePanelAfterTheDelay() => Fresh.Run(MissScenario);
    [Fact] public void HostReply31RevivesOnTheSameSection() => Fresh.Run(ReviveScenario);
    [Fact] public void EighthRestartWaitsForTheHostsAd() => Fresh.Run(RestartScenario);
    [Fact] public void FinishRewardIsCountedSavedAndDoubledByReply41() => Fresh.Run(FinishScenario);
    [Fact] public void ContinueSavesAndBuildsTheNextLevel() => Fresh.Run(ContinueScenario);
    [Fact] public void RewardLevelAfterAnEvenLevelCollectsCoinsAndOffersX5() => Fresh.Run(RewardScenario);
    [Fact] public void PauseLeavesTheRunForTheMenu() => Fresh.Run(PauseScenario);
    [Fact] public void OnlyOneShotCountsPerAttempt() => Fresh.Run(OneShotScenario);
    [Fact] public void RewardModeMissesNeverFail() => Fresh.Run(RewardMissScenario);

    /// <summary>
    /// Paths of the two progress lists: the section list of a normal level and the reward list of
    /// reward mode, where the section list is absent.
    /// </summary>
    const string Sections = "SectionList/SectionListNode";
    const string Rewards = "RewardList/RewardListNode";

    static void GoalScenario()
    {
        Menu(1);
        Assert.True(Device.Tap("MusicMainPanel/BtnStart"));
        Assert.True(Device.IsOpen(UICtlGlobal.MusicRunPanel));
        Assert.Equal("1", Txt("SectionList/LevelLeft/Text"));
        Assert.Equal("2", Txt("SectionList/LevelRight/Text"));
        Assert.Equal(5, Nodes(Sections).Count);
        Assert.Null(Device.Find("MusicRunPanel/BtnStart"));
        // Before the run panel's BtnStart appears a drag kicks nothing; the button shows 0.6 s
        // later.
        Assert.False(Device.Drag(540, 1200));
        Device.Seconds(0.6f);
        Assert.True(Device.Tap("MusicRunPanel/BtnStart"));

        MusicPlayerRunController player = MusicPlayerRun.GetPlayer();
        // Taken before the kick, because Near picks by distance and a later ball could be nearer
        // afterwards.
        EnvPropLinkABall ball = Near<EnvPropLinkABall>();
        // Road count before the goal; a goal must lay exactly one more road.
        int roads = Game.ActiveInPool("RoadName").Count;
        Assert.True(Device.Drag(600, 1200));
        Assert.Equal("FootBall", player.Ani.Triggers.Last());
        Assert.Equal(14f, ball.transform.position.z);
        Device.Seconds(0.8f);
        Vector3 flying = ball.transform.position;
        // Sideways drift per forward unit past the start at z 14: a drag 60 pixels right of the
        // straight 540 must bend the ball by about 0.06.
        Assert.InRange(flying.x / (flying.z - 14f), 0.055f, 0.065f);

        Device.Seconds(0.7f);
        Assert.False(ball.gameObject.activeSelf);
        Assert.Contains(Props<EnvNodeBase>(), prop => prop.name == UICtlGlobal.ShootInEffect);
        // By 1.5 s after the kick the ball has scored: it is hidden, a goal effect prop exists,
        // the first node shows Action and the second Half.
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);
        Assert.Equal("Action", Nodes(Sections)[0].Last());
        Assert.Equal("Half", Nodes(Sections)[1].Last());
        Assert.Equal(roads + 1, Game.ActiveInPool("RoadName").Count);

        Device.Seconds(1.4f);
        // The player still waits at 12 for 2 s after the goal, then stands at 80 = 12 + 68, one
        // section on; the camera catches up half a second later.
        Assert.Equal(12f, player.transform.position.z);
        Device.Seconds(0.6f);
        Assert.Equal(80f, player.transform.position.z);
        Device.Seconds(0.5f);
        Assert.Equal(80f, MusicCamera.GetCamera().transform.position.z);

        EnvPropLinkABall next = Near<EnvPropLinkABall>();
        // 82 = 14 + 68: each section's ball lies 2 units ahead of where the player stops.
        Assert.Equal(82f, next.transform.position.z);
        Assert.True(Game.Shoot(540, 1.5f));
        Assert.Equal(2, UICtlShareData.GetInstance().curSection);
    }

    static void FifthGoalScenario()
    {
        Menu(0);
        Assert.True(Game.ToRunScreen(0.6f));
        // Four goals reach the last of the five sections; the fifth goal finishes the level
        // instead of moving on.
        for (int i = 0; i < 4; i++) Goal();
        Assert.True(Game.Shoot(540, 1.5f));
        Assert.Equal("Action", Nodes(Sections)[4].Last());
        Assert.False(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        Assert.True(Playing("win"));
        // The finish panel waits out the win sound, about 1.8 s; the player stays at the fifth
        // section, 12 + 4 × 68 = 284.
        Device.Seconds(1.8f);
        Assert.True(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        Assert.Equal(UICtlGlobal.LevelZeroName, Txt("MusicFinishPanel/LevelTxt"));
        Assert.Equal(12f + 4 * 68f, MusicPlayerRun.GetPlayer().transform.position.z);
    }

    static void KeeperScenario()
    {
        Menu(1);
        Assert.True(Game.ToRunScreen(0.6f));
        EnvAiGoalkeeper2 keeper = Near<EnvAiGoalkeeper2>();
        // Tracks the sideways extent of the nearest keeper's patrol over 210 frames; it must span
        // about one unit.
        float minX = 0f, maxX = -10f;
        for (int i = 0; i < 210; i++)
        {
            Device.Frames(1);
            minX = Mathf.Min(minX, keeper.transform.position.x);
            maxX = Mathf.Max(maxX, keeper.transform.position.x);
        }
        Assert.InRange(maxX - minX, 0.95f, 1.05f);

        Goal();
        // On a goal the first keeper only plays Fail and never dives; the second keeper dives (a
        // Pounce trigger) and does not end on Fail.
        Assert.Equal("Fail", keeper.animator.Triggers.Last());
        Assert.DoesNotContain(keeper.animator.Triggers, name => name.EndsWith("Pounce"));

        EnvAiGoalkeeper2 diver = Near<EnvAiGoalkeeper2>();
        Goal();
        Assert.Contains(diver.animator.Triggers, name => name.EndsWith("Pounce"));
        Assert.NotEqual("Fail", diver.animator.Triggers.Last());

        EnvAiGoalkeeper2 struck = Near<EnvAiGoalkeeper2>();
        // A drag at 460 hits the third keeper: it plays Die and turns a few degrees, the section
        // stays 2, and the revive panel opens as after a miss.
        Assert.True(Game.Shoot(460, 1.5f));
        Assert.Equal("Die", struck.animator.Triggers.Last());
        Assert.InRange(struck.transform.eulerAngles.y, 1f, 10f);
        Assert.Equal(2, UICtlShareData.GetInstance().curSection);
        Device.Seconds(1.2f);
        Assert.True(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
    }

    static void MissScenario()
    {
        Menu(1);
        // A miss left for the menu half way through the delay: the miss after it waits the whole delay.
        Assert.True(Game.ToRunScreen(0.6f));
        Assert.False(Playing("kick4"));
        Assert.True(Device.Drag(300, 1200));
        int frames = 0;
        while (!UICtlShareData.GetInstance().rebornPanelDelay && frames++ < 120) Device.Frames(1);
        // 36 frames, about half the delay, then the pause leaves the run mid-delay.
        Device.Frames(36);
        Assert.True(Device.Tap("MusicRunPanel/BtnPause"));
        Assert.True(Game.ToRunScreen(0.6f));
        // Half triggers already on the first node, so the second miss can be shown to add exactly
        // one.
        int halves = Nodes(Sections)[0].Count(name => name == "Half");
        Assert.True(Device.Drag(300, 1200));
        frames = 0;
        while (!UICtlShareData.GetInstance().rebornPanelDelay && frames++ < 120) Device.Frames(1);
        Assert.True(Playing("kick4"));
        Assert.Equal(halves + 1, Nodes(Sections)[0].Count(name => name == "Half"));
        frames = 0;
        while (!Device.IsOpen(UICtlGlobal.MusicRebornPanel) && frames++ < 120) Device.Frames(1);
        // The full delay of 71 to 73 frames passes again after the second miss, so the half-run
        // delay before the pause was not carried over; the flag clears once the panel opens.
        Assert.InRange(frames, 71, 73);
        Assert.False(UICtlShareData.GetInstance().rebornPanelDelay);
        // Progress counts goals in fifths of the five sections: 0 goals give 0 %, one goal 20 %,
        // two goals 40 %.
        Assert.Equal("完成度: 0 %", Txt("MusicRebornPanel/Progress/Txt"));
        Assert.Null(Device.Find("BtnGroup/BtnReborn"));

        // An obstacle that stops the ball is a miss too.
        Assert.True(Device.Tap("BtnGroup/BtnRestart"));
        Goal();
        // A drag at 977 runs into the obstacle right of centre in the second section; it plays Die
        // and the revive panel follows as for a miss.
        Assert.True(Game.Shoot(977, 1.5f));
        Assert.Equal("Die", Props<EnvObstacle2>().First(o => o.transform.position.x > 0).transform.Find("Model").GetComponent<Animator>().Triggers.Last());
        Device.Seconds(1.2f);
        Assert.True(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        Assert.Equal("完成度: 20 %", Txt("MusicRebornPanel/Progress/Txt"));
    }

    static void ReviveScenario()
    {
        Menu(0);
        Assert.True(Game.ToRunScreen(0.6f));
        Goal();
        Goal();
        Assert.True(Game.Shoot(300, 1.5f));
        Device.Seconds(1.2f);
        Assert.Equal("完成度: 40 %", Txt("MusicRebornPanel/Progress/Txt"));
        // With two goals scored the revive button shows, while restart stays hidden until 5.1 s
        // later.
        Assert.NotNull(Device.Find("BtnGroup/BtnReborn"));
        Assert.Null(Device.Find("BtnGroup/BtnRestart"));
        Device.Seconds(5.1f);
        Assert.NotNull(Device.Find("BtnGroup/BtnRestart"));

        Assert.True(Device.Tap("BtnGroup/BtnReborn"));
        // Reply 30, then a second's wait, leaves the panel open; only reply 31 revives.
        Game.HostReply("30", 1);
        Assert.True(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        Game.HostReply("31");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        // 148 = 12 + 2 × 68: the revived player stands at the section of the miss with its ball at
        // 150, and the next goal moves him on to 216.
        Assert.Equal(148f, MusicPlayerRun.GetPlayer().transform.position.z);
        Assert.Equal(150f, Near<EnvPropLinkABall>().transform.position.z);
        Goal();
        Assert.Equal(3, UICtlShareData.GetInstance().curSection);
        Assert.Equal(216f, MusicPlayerRun.GetPlayer().transform.position.z);
    }

    static void RestartScenario()
    {
        Menu(0);
        Assert.True(Game.ToRunScreen(0.6f));
        Goal();
        // Eight misses, each followed by a restart; the first seven restarts close the revive
        // panel at once, the eighth leaves it open until host reply 61.
        for (int restart = 1; restart <= 8; restart++)
        {
            Assert.True(Game.Shoot(300, 1.5f));
            Device.Seconds(1.2f);
            Assert.True(Device.Tap("BtnGroup/BtnRestart"));
            Assert.Equal(restart < 8, !Device.IsOpen(UICtlGlobal.MusicRebornPanel));
            if (restart == 1)
            {
                // A restart puts the run back at section 0 with the player at 12, the first node
                // Half and the next Idle, even after a goal.
                Assert.Equal(12f, MusicPlayerRun.GetPlayer().transform.position.z);
                Assert.Equal(0, UICtlShareData.GetInstance().curSection);
                Assert.Equal("Half", Nodes(Sections)[0].Last());
                Assert.Equal("Idle", Nodes(Sections)[1].Last());
            }
        }
        Device.Seconds(1);
        Assert.True(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        Game.HostReply("61");
        Assert.False(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        Goal();
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);
    }

    static void FinishScenario()
    {
        // Keeps the save folder so the saved gold can be read between steps.
        string folder = Menu(1);
        Assert.True(Game.ToRunScreen(0.6f));
        for (int i = 0; i < 5; i++) Goal();
        Assert.True(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        Assert.Equal("第1关", Txt("MusicFinishPanel/LevelTxt"));
        Assert.Equal("50", Txt("MusicFinishPanel/GoldReward"));
        Assert.Equal("0", Txt("MusicFinishPanel/GoldNode/Txt"));
        // Just after the finish the reward reads 50, the counter 0 and there is no continue
        // button; the gold is saved by 1.1 s, then the counter reaches 50 and continue shows.
        Assert.Null(Device.Find("MusicFinishPanel/BtnContinue"));
        Device.Seconds(1.1f);
        Assert.Equal(50, (int)Game.SaveFile(folder)["gold"]);
        Device.Seconds(1);
        Assert.Equal("50", Txt("MusicFinishPanel/GoldNode/Txt"));
        Assert.NotNull(Device.Find("MusicFinishPanel/BtnContinue"));

        // BtnDouble hides at once; reply 40 leaves the gold at 50, while reply 41 pays the reward
        // again for 100 saved and shown.
        Assert.True(Device.Tap("MusicFinishPanel/BtnDouble"));
        Assert.Null(Device.Find("MusicFinishPanel/BtnDouble"));
        Game.HostReply("40", 1.1f);
        Assert.Equal(50, (int)Game.SaveFile(folder)["gold"]);
        Game.HostReply("41", 1.1f);
        Assert.Equal(100, (int)Game.SaveFile(folder)["gold"]);
        Assert.Equal("100", Txt("MusicFinishPanel/GoldReward"));
        Assert.Equal("100", Txt("MusicFinishPanel/GoldNode/Txt"));
    }

    static void ContinueScenario()
    {
        string folder = Menu(0);
        Assert.True(Game.ToRunScreen(0.6f));
        for (int i = 0; i < 5; i++) Goal();
        Device.Seconds(2);
        Assert.True(Device.Tap("MusicFinishPanel/BtnContinue"));
        Assert.False(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        // Continue saves level 1 without reward mode and rebuilds the track: player back at 12,
        // keepers present and no 2050 props.
        Assert.Equal(1, (int)Game.SaveFile(folder)["gameLevel"]);
        Assert.False((bool)Game.SaveFile(folder)["rewardMode"]);
        Assert.Equal("1", Txt("SectionList/LevelLeft/Text"));
        Assert.Equal(12f, MusicPlayerRun.GetPlayer().transform.position.z);
        Assert.NotEmpty(Props<EnvAiGoalkeeper2>());
        Assert.DoesNotContain(Props<EnvNodeBase>(), prop => prop.name == "2050");
        Goal();
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);
    }

    static void RewardScenario()
    {
        string folder = Menu(2);
        Assert.True(Game.ToRunScreen(0.6f));
        for (int i = 0; i < 5; i++) Goal();
        Device.Seconds(2);
        // Finishing level 2 saves reward mode; continuing opens the reward track with three reward
        // nodes, no pause button and no section list.
        Assert.True((bool)Game.SaveFile(folder)["rewardMode"]);
        Assert.True(Device.Tap("MusicFinishPanel/BtnContinue"));
        Assert.Equal(2, (int)Game.SaveFile(folder)["gameLevel"]);
        Assert.Null(Device.Find("MusicRunPanel/BtnPause"));
        Assert.Null(Device.Find(Sections));
        Assert.Equal(3, Nodes(Rewards).Count);
        Assert.Equal("0", Txt("MusicRunPanel/GoldNode/Txt"));

        Assert.True(Device.Drag(540, 1200));
        Device.Seconds(0.8f);
        // A straight kick on the reward track collects 2 coins by 0.8 s and 3 by 3.6 s, and the
        // player stays at 12.
        Assert.Equal("2", Txt("MusicRunPanel/GoldNode/Txt"));
        Device.Seconds(2.8f);
        Assert.Equal("3", Txt("MusicRunPanel/GoldNode/Txt"));
        Assert.Equal("Action", Nodes(Rewards)[0].Last());
        Assert.Equal(12f, MusicPlayerRun.GetPlayer().transform.position.z);
        Goal();
        Goal();
        Assert.True(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        Assert.Equal("3", Txt("MusicFinishPanel/GoldReward"));
        Assert.Equal("quintuple", Device.Find("MusicFinishPanel/BtnDouble").GetComponent<Image>().overrideSprite.name);
        Device.Seconds(2.1f);
        // 53 = 50 + 3: the three reward coins on top of the 50 already saved; reward mode is
        // cleared once they are paid.
        Assert.Equal(53, (int)Game.SaveFile(folder)["gold"]);
        Assert.Equal("53", Txt("MusicFinishPanel/GoldNode/Txt"));
        Assert.False((bool)Game.SaveFile(folder)["rewardMode"]);

        Assert.True(Device.Tap("MusicFinishPanel/BtnDouble"));
        Game.HostReply("50", 1.1f);
        Assert.Equal(53, (int)Game.SaveFile(folder)["gold"]);
        Game.HostReply("51", 1.1f);
        // 65 = 53 + 12: reply 51 raises the reward to 3 × 5 = 15 and adds the 12 not yet paid.
        Assert.Equal(65, (int)Game.SaveFile(folder)["gold"]);
        Assert.Equal("15", Txt("MusicFinishPanel/GoldReward"));
    }

    static void PauseScenario()
    {
        Menu(1);
        Assert.True(Game.ToRunScreen(0.6f));
        Goal();
        Assert.True(Device.Tap("MusicRunPanel/BtnPause"));
        // Pausing after a goal opens the menu and sets player, camera and ball back to section 0's
        // places, 12, 12 and 14; a drag on the menu kicks nothing.
        Assert.True(Device.IsOpen(UICtlGlobal.MusicMainPanel));
        Assert.False(Device.IsOpen(UICtlGlobal.MusicRunPanel));
        Assert.Equal(12f, MusicPlayerRun.GetPlayer().transform.position.z);
        Assert.Equal(12f, MusicCamera.GetCamera().transform.position.z);
        Assert.Equal(14f, Near<EnvPropLinkABall>().transform.position.z);
        Assert.False(Device.Drag(540, 1200));

        Assert.True(Device.Tap("MusicMainPanel/BtnStart"));
        // Starting again resumes at section 0 with its node reset to Half.
        Assert.Equal(0, UICtlShareData.GetInstance().curSection);
        Assert.Equal("Half", Nodes(Sections)[0].Last());
        Device.Seconds(0.6f);
        Assert.True(Device.Tap("MusicRunPanel/BtnStart"));
        Goal();
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);
    }

    static void OneShotScenario()
    {
        Menu(0);
        Assert.True(Game.ToRunScreen(0.6f));
        // Holds the player's trigger list so the counts below see every kick.
        List<string> kicks = MusicPlayerRun.GetPlayer().Ani.Triggers;
        EnvPropLinkABall ball = Near<EnvPropLinkABall>();
        Assert.True(Device.Drag(540, 1200));
        Device.Seconds(0.6f);
        Assert.True(Device.Drag(300, 1200));
        // A second drag while the ball flies leaves its straight line unchanged.
        Assert.Equal(0f, ball.transform.position.x);
        Device.Seconds(1);
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);

        // Before the player moves on, and after a miss, drags kick nothing.
        Assert.True(Device.Drag(540, 1200));
        Device.Seconds(1.5f);
        // The drag during the wait before the player moves on adds no kick, so one FootBall
        // remains.
        Assert.Equal(1, kicks.Count(name => name == "FootBall"));
        Assert.True(Game.Shoot(300, 1.5f));
        Assert.True(Device.Drag(540, 1200));
        Device.Seconds(1);
        // The second FootBall is Game.Shoot's miss; the drag after the miss adds none, and the
        // section stays 1.
        Assert.Equal(2, kicks.Count(name => name == "FootBall"));
        Assert.Equal(1, UICtlShareData.GetInstance().curSection);
    }

    static void RewardMissScenario()
    {
        Game.StartToMenu();
        // Saves level 8 in reward mode and reshows the menu so the track is built from that save.
        MusicPlayerData.Instance.gameLevel = 8;
        MusicPlayerData.Instance.rewardMode = true;
        MusicPlayerData.Instance.Save();
        Game.Panel<MusicMainPanel>(UICtlGlobal.MusicMainPanel).ShowIt();
        // The reward track is level 0's, with no keeper, however it is rebuilt: the menu's mode
        // switch or a restart.
        Assert.True(Device.Tap("MusicMainPanel/BtnMode"));
        // No 2030 props, the keepers, on the track after the mode switch.
        Assert.Empty(Game.ActiveInPool("PropName", "2030"));
        Assert.True(Device.Tap("MusicMainPanel/BtnMode"));
        Assert.True(Game.ToRunScreen(0.6f));
        EnvSectionAssist.GameRestart();
        Assert.Empty(Game.ActiveInPool("PropName", "2030"));
        // Each of the three reward stages takes a miss: its node plays Action, no revive delay
        // starts and no revive panel opens; afterwards the finish panel shows a reward of 0 and
        // the miss sound never played.
        for (int stage = 0; stage < 3; stage++)
        {
            Assert.True(Game.Shoot(300, 1.5f));
            Assert.Equal("Action", Nodes(Rewards)[stage].Last());
            Device.Seconds(2.1f);
            Assert.False(UICtlShareData.GetInstance().rebornPanelDelay);
            Assert.False(Device.IsOpen(UICtlGlobal.MusicRebornPanel));
        }
        Assert.False(Playing("kick4"));
        Assert.True(Device.IsOpen(UICtlGlobal.MusicFinishPanel));
        Assert.Equal("0", Txt("MusicFinishPanel/GoldReward"));
    }

    /// <summary>Main menu open at the given level, its track built; returns the save folder.</summary>
    static string Menu(int level)
    {
        string folder = Game.StartToMenu();
        // For level 0 the menu that StartToMenu opened is used as is; any other level is saved
        // first and the main panel reshown so the track is rebuilt for it.
        if (level != 0)
        {
            MusicPlayerData.Instance.gameLevel = level;
            MusicPlayerData.Instance.Save();
            Game.Panel<MusicMainPanel>(UICtlGlobal.MusicMainPanel).ShowIt();
        }
        return folder;
    }

    /// <summary>A straight shot, then the 2 s until the player moves on (or the level finishes).</summary>
    static void Goal()
    {
        Assert.True(Game.Shoot(540, 1.5f));
        // 2.1 s passes the 2 s move-on, so the next step reads positions after it.
        Device.Seconds(2.1f);
    }

    /// <summary>The active props on the track, of the given class.</summary>
    static List<T> Props<T>() where T : Component
    {
        var props = new List<T>();
        foreach (Transform child in Game.ActiveInPool("PropName"))
        {
            // Pool children without a T component are skipped.
            T prop = child.GetComponent<T>();
            if (prop != null) props.Add(prop);
        }
        return props;
    }

    /// <summary>The active prop of the given class nearest to the player.</summary>
    static T Near<T>() where T : Component
    {
        Vector3 player = MusicPlayerRun.GetPlayer().transform.position;
        // First throws if no active prop of type T exists.
        return Props<T>().OrderBy(prop => Vector3.Distance(prop.transform.position, player)).First();
    }

    /// <summary>The animator triggers of each shown node of a progress list.</summary>
    static List<List<string>> Nodes(string path)
    {
        var nodes = new List<List<string>>();
        Transform list = Device.Find(path);
        // A missing list yields an empty result, as in reward mode; hidden nodes are skipped, so
        // indexes count shown nodes only.
        for (int i = 0; list != null && i < list.childCount; i++)
        {
            Transform node = list.GetChild(i);
            if (node.gameObject.activeSelf) nodes.Add(node.Find("Image").GetComponent<Animator>().Triggers);
        }
        return nodes;
    }

    static string Txt(string path)
    {
        return Device.Find(path).GetComponent<Text>().text;
    }

    static bool Playing(string clip)
    {
        AudioSource audio = Game.Sound(clip);
        // A null source counts as not playing.
        return audio != null && audio.isPlaying;
    }
}
