/*
 * xUnit facts that each hand a static scenario to Fresh.Run, which advances the game with
 * Device.Frames or Device.Seconds and then checks the outcome. The scenarios cover UGUI tweens
 * inside the music-finish panel, tweens that have nothing to animate, the scroll-select carousel
 * turning both ways, and the mirror-flip camera's projection and culling state.
 */
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The UI helper pieces: the UGUI tweens in a panel, the scroll-select carousel and the
/// mirror-flip camera. Pieces that no panel of the game builds are put together as a scene would
/// hold them.
/// </summary>
public class UiPieceTests
{
    [Fact]
    public void TweensCountMoveAndFadeInAPanel() => Fresh.Run(TweenScenario);

    static void TweenScenario()
    {
        Game.StartToMenu();
        // Gold is set before the panel is shown because the count must start from 100 and climb to
        // 150.
        MusicPlayerData.Instance.gold = 100;
        UIBase panel = UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicFinishPanel);
        panel.ShowIt();
        Text gold = panel.transform.Find("GoldNode/Txt").GetComponent<Text>();
        GameObject mover = new GameObject("Mover");
        mover.transform.SetParent(panel.transform);
        GameObject sound = new GameObject("Sound");
        sound.transform.SetParent(panel.transform);
        // The move to x=300 is expected to be halfway, at x=150, after 60 frames, and to reach
        // x=300 within the 150 frames looped below.
        UITweenSpeedMove move = UITweenSpeedMove.Begin(mover, new Vector3(300, 0, 0), 150);
        // The volume runs from 1 down to 0. Once it is silent the AudioSource is expected to be
        // disabled, and the later tween up to 1 must enable it again.
        UITweenVolume fade = UITweenVolume.Begin(sound, 1, 0);

        var counted = new List<int> { int.Parse(gold.text) };
        for (int i = 0; i < 150; i++)
        {
            Device.Frames(1);
            // Only changed values are stored, so the list holds each distinct number the counter
            // showed, in order.
            if (int.Parse(gold.text) != counted[counted.Count - 1]) counted.Add(int.Parse(gold.text));
            if (i == 59)
            {
                Game.AssertNear(new Vector3(150, 0, 0), move.value, 0.001f);
                Assert.Equal(0, fade.value, 3);
                Assert.False(sound.GetComponent<AudioSource>().enabled);
            }
        }
        Assert.Equal(100, counted[0]);
        Assert.Equal(150, counted[counted.Count - 1]);
        Assert.True(counted.Count > 10);
        // The count must rise strictly at every step, over more than ten steps, with no repeats or
        // drops.
        for (int i = 1; i < counted.Count; i++) Assert.True(counted[i] > counted[i - 1]);
        Assert.False(panel.transform.Find("GoldNode/Txt").GetComponent<UITweenNumberCounter>().enabled);
        Game.AssertNear(new Vector3(300, 0, 0), move.value, 0.001f);
        Assert.False(move.enabled);

        // Tweening the volume back up from 0.5 must re-enable the AudioSource within a single
        // frame.
        UITweenVolume.Begin(sound, 0.5f, 1);
        Device.Frames(1);
        Assert.True(sound.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void TweensOfNoLengthJumpToTheirEndAndStop() => Fresh.Run(NoLengthScenario);

    static void NoLengthScenario()
    {
        GameObject go = new GameObject("Gold");
        go.AddComponent<Text>().text = "7";
        // The text changes to 42 and the counter switches off before any frame has run.
        UITweenNumberCounter counter = UITweenNumberCounter.Begin(go, 0, 42);
        Assert.Equal("42", go.GetComponent<Text>().text);
        Assert.False(counter.enabled);

        GameObject mover = new GameObject("Mover");
        mover.transform.localPosition = new Vector3(5, 0, 0);
        // The start position already equals the target, so the tween is disabled at once. After
        // two frames the position must still be (5, 0, 0), and the earlier counter text must still
        // read 42.
        UITweenSpeedMove move = UITweenSpeedMove.Begin(mover, new Vector3(5, 0, 0), 100);
        Assert.False(move.enabled);
        Device.Frames(2);
        Game.AssertNear(new Vector3(5, 0, 0), mover.transform.localPosition, 0.001f);
        Assert.Equal("42", go.GetComponent<Text>().text);
    }

    /// <summary>
    /// Records every index passed to SelectTargetID, in call order, so the test can check which
    /// target came to the front.
    /// </summary>
    class Picks : ISelectTarget
    {
        public readonly List<int> Ids = new List<int>();
        public void SelectTargetID(int index) => Ids.Add(index);
    }

    [Fact]
    public void CarouselTurnsRightAndLeftAndReportsTheFrontTarget() => Fresh.Run(CarouselScenario);

    static void CarouselScenario()
    {
        List<Vector3> slots = ScrollSelectGlobalData.RolePositionList;
        var picks = new Picks();
        var targets = new List<ScrollSelectTarget>();
        for (int i = 0; i < slots.Count; i++)
        {
            GameObject go = new GameObject("Role" + i);
            // The tween components are added disabled so that the carousel target finds them
            // already present.
            go.AddComponent<Tween3DPosition>().enabled = false;
            go.AddComponent<Tween3DScale>().enabled = false;
            ScrollSelectTarget target = go.AddComponent<ScrollSelectTarget>();
            target.CreateIt(i);
            target.ShowIt(picks, i);
            targets.Add(target);
        }
        // On show, only target 0 is reported as the front target.
        Assert.Equal(new[] { 0 }, picks.Ids);

        targets.ForEach(target => target.Right());
        Game.AssertNear(slots[3], targets[2].transform.localPosition, 0.001f);
        Game.AssertNear(slots[0], targets[0].transform.localPosition, 0.001f);
        Device.Seconds(1.1f);
        for (int i = 0; i < slots.Count; i++)
        {
            // After turning right, target i sits in slot (i+1) mod the slot count. With 5 slots,
            // target 4 wraps to slot 0 and is the only one at ScaleMax.
            int slot = (i + 1) % slots.Count;
            Game.AssertNear(slots[slot], targets[i].transform.localPosition, 0.001f);
            Game.AssertNear(slot == 0 ? ScrollSelectGlobalData.ScaleMax : ScrollSelectGlobalData.ScaleMin, targets[i].transform.localScale, 0.001f);
        }

        targets.ForEach(target => target.Left());
        targets.ForEach(target => target.Left());
        Device.Seconds(1.1f);
        // The picks are 0 from the show, 4 from the right turn, then 0 and 1 from the two left
        // turns.
        Assert.Equal(new[] { 0, 4, 0, 1 }, picks.Ids);
        Game.AssertNear(slots[0], targets[1].transform.localPosition, 0.001f);
        Game.AssertNear(ScrollSelectGlobalData.ScaleMax, targets[1].transform.localScale, 0.001f);
        Game.AssertNear(slots[4], targets[0].transform.localPosition, 0.001f);
    }

    class CullingLog : MonoBehaviour
    {
        public readonly List<bool> WhileRendering = new List<bool>();
        /// <summary>
        /// Runs once per camera render and stores the culling flag that is set while that render is
        /// in progress.
        /// </summary>
        void OnPreRender() => WhileRendering.Add(GL.invertCulling);
    }

    [Fact]
    public void MirrorFlipCameraFlipsTheProjectionAroundRendering() => Fresh.Run(MirrorScenario);

    static void MirrorScenario()
    {
        GameObject go = new GameObject("MirrorCamera");
        MirrorFlipCamera mirror = go.AddComponent<MirrorFlipCamera>();
        mirror.flipHorizontal = true;
        CullingLog log = go.AddComponent<CullingLog>();
        Camera camera = go.GetComponent<Camera>();
        Device.Frames(2);
        Assert.Equal(-1, camera.projectionMatrix.m00);
        Assert.Equal(1, camera.projectionMatrix.m11);
        // Outside rendering, the culling flag is expected to be back to false.
        Assert.False(GL.invertCulling);

        mirror.flipHorizontal = false;
        Device.Frames(1);
        Assert.Equal(1, camera.projectionMatrix.m00);
        // The two flipped frames rendered with culling inverted, and the frame with the flip off
        // did not.
        Assert.Equal(new[] { true, true, false }, log.WhileRendering);
    }
}
