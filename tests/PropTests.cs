/*
 * Puts props, AI and paths on the track beside the player and checks what they do over the frames
 * that follow. Each Fact runs its scenario through Fresh.Run, and most scenarios start the game to
 * the menu first so that the track and the player exist before Place reads the player's position.
 * The helpers read the results: Triggers lists a model's animator triggers in order, Active sorts
 * pooled objects by distance from the player, and Closest samples a prop's distance to given
 * points once per frame. Runner replaces the section subject when a scenario needs a moving
 * player, and HurtLog replaces the player's hit centres to record what they receive.
 */
using System.Collections.Generic;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using Xunit;

/// <summary>
/// Props, obstacles, AI, physics props and paths on the track. The player only moves in section
/// steps, so most props are placed near it with EnvSection.CreateProp, as a thief or the goal ring
/// is placed in play.
/// </summary>
public class PropTests
{
    /// <summary>
    /// This is read again on each use, so after MusicPlayerRun.NextSection it gives the player's
    /// new place.
    /// </summary>
    static Transform Player => MusicPlayerRun.GetPlayer().transform;

    static Transform Place(string id, Vector3 offset, string baseData = "0", float yaw = 0)
    {
        // The offset is added to the player's current position, the rotation is a yaw about y
        // only, and the scale is always one.
        return EnvSection.CreateProp(id, baseData, Player.position + offset, new Vector3(0, yaw, 0), Vector3.one);
    }

    /// <summary>
    /// Triggers are read from the prop's child named Model, so a prop without that child throws
    /// here.
    /// </summary>
    static List<string> Triggers(Transform prop) => prop.Find("Model").GetComponent<Animator>().Triggers;

    static Rigidbody Body(Transform prop) => prop.GetComponent<Rigidbody>();

    /// <summary>The active pooled props (or roads) of that id, nearest the player first.</summary>
    static List<Transform> Active(string id, string pool = "PropName")
    {
        List<Transform> found = Game.ActiveInPool(pool, id);
        // Sorted ascending by distance to the player, so index 0 is the nearest match.
        found.Sort((a, b) => Vector3.Distance(a.position, Player.position).CompareTo(Vector3.Distance(b.position, Player.position)));
        return found;
    }

    /// <summary>Runs frames and gives the closest the prop came to each point.</summary>
    static float[] Closest(Transform prop, float seconds, params Vector3[] points)
    {
        var closest = new float[points.Length];
        // Every entry starts at float.MaxValue so that the first frame's distance replaces it.
        for (int p = 0; p < points.Length; p++) closest[p] = float.MaxValue;
        // This runs seconds * 60 single frames, so 3.5 seconds gives 210 frames.
        for (int i = 0; i < seconds * 60; i++)
        {
            Device.Frames(1);
            for (int p = 0; p < points.Length; p++) closest[p] = Mathf.Min(closest[p], Vector3.Distance(prop.position, points[p]));
        }
        return closest;
    }

    /// <summary>The path props' points run between x -2.5 and -1.2 of the path.</summary>
    static void AssertWalked(Transform path, float[] range)
    {
        // Each bound has 0.01 of tolerance, and the spread must exceed 1 so that standing still
        // fails. For a path at x 10, the walked range must lie within 7.49 to 8.81 and span more
        // than 1.
        Assert.True(range[0] >= path.position.x - 2.51f && range[1] <= path.position.x - 1.19f && range[1] - range[0] > 1,
            "walked " + range[0] + ".." + range[1]);
    }

    /// <summary>
    /// A subject that reports a speed and a state, as a running player of the section interface
    /// does (this game's player stands and reports 0 for both).
    /// </summary>
    class Runner : MonoBehaviour, IEnvSection
    {
        /// <summary>
        /// RunnerAtThePlayer sets speed and state directly; the interface hands them to EnvSection,
        /// and the four space and real-world callbacks ignore what they are given.
        /// </summary>
        public float speed;
        public int state;
        public Vector3 EnvSectionPosition() => transform.position;
        public float EnvSectionSpeed() => speed;
        public int EnvSectionState() => state;
        public void EnvSectionSpaceStart(Vector3 pos, int baseData) { }
        public void EnvSectionSpaceEnd(Vector3 pos) { }
        public void EnvSectionRealWordStart(Vector3 pos) { }
        public void EnvSectionRealWordEnd(Vector3 pos) { }
    }

    static void RunnerAtThePlayer(float speed, int state)
    {
        Runner runner = new GameObject("Runner").AddComponent<Runner>();
        runner.transform.position = Player.position;
        runner.speed = speed;
        runner.state = state;
        // UpShowIt hands the runner to EnvSection as its subject in place of the standing player.
        EnvSection.UpShowIt(runner);
    }

    /// <summary>Records what the obstacle and death triggers hand to the player's centres.</summary>
    class HurtLog : EnvPlayerCenterCollider
    {
        /// <summary>
        /// Obstacle hurts carry their value after the word "obstacle", so a hurt of 100 is logged
        /// as "obstacle 100".
        /// </summary>
        public readonly List<string> Hurts = new List<string>();
        public override void ObstacleHurt(string value) => Hurts.Add("obstacle " + value);
        public override void DeathHurt() => Hurts.Add("death");
    }

    [Fact]
    public void PickUpsAtThePlayerReachItsPropCentreByType() => Fresh.Run(PickUpScenario);

    static void PickUpScenario()
    {
        Game.StartToMenu();
        EnvSectionShareData share = EnvSectionShareData.GetInstance();
        Assert.Equal("0", EnvSection.GetSectionSkyBox());
        var props = new[] { Place("2051", Vector3.zero), Place("2052", Vector3.zero), Place("2053", Vector3.zero), Place("2063", Vector3.zero) };
        // Two frames are enough for all four pickups at the player's feet to be taken and hidden.
        Device.Frames(2);

        // Gold must total 11 and diamonds 5, and the sky box must switch from "0" to "1".
        Assert.Equal(1 + 10, share.GoldCoin);
        Assert.Equal(5, share.Diamond);
        Assert.Equal("1", EnvSection.GetSectionSkyBox());
        Assert.All(props, prop => Assert.False(prop.gameObject.activeSelf));

        Place("2060", Vector3.zero);
        Device.Frames(2);
        // 2060 lifts an active road to y 1000; 0.3 seconds after 2061 is placed, no active road
        // may remain at that height.
        Assert.Contains(Active(null, "RoadName"), road => road.position.y == 1000);
        Place("2061", Vector3.zero);
        Device.Seconds(0.3f);
        Assert.DoesNotContain(Active(null, "RoadName"), road => road.position.y == 1000);

        // With the runner reporting state 64, 2062 must bring a 2051 coin to within 0.01 of the
        // point 8 ahead of the player.
        RunnerAtThePlayer(0, 64);
        Place("2062", Vector3.zero);
        Device.Frames(2);
        Assert.Contains(Active("2051"), coin => Vector3.Distance(coin.position, Player.position + new Vector3(0, 0, 8)) < 0.01f);
    }

    [Fact]
    public void KickedBallCollectsTheCoinsOnItsWay() => Fresh.Run(BallCoinScenario);

    static void BallCoinScenario()
    {
        Game.StartToMenu();
        Game.ToRunScreen();
        // x 540 is the screen centre (1080 / 2), so the screen-to-world mapping gives no sideways
        // offset and the kick goes straight; y 1200 lies 240 above the centre row at 960.
        Game.Shoot(540, 1.5f);

        Assert.Equal(3, UICtlShareData.GetInstance().curGold);
        Assert.True(Game.Sound("coin").isPlaying);
        // Three coins must be collected, and no active 2050 coin may be left behind the ball short
        // of z 68.
        Assert.DoesNotContain(Active("2050"), coin => coin.position.z < 68);
    }

    [Fact]
    public void PropsWakeWithinTheirDistanceOfThePlayerAndGoWithNoGroundBelow() => Fresh.Run(WakeScenario);

    static void WakeScenario()
    {
        Game.StartToMenu();
        // Both boxes float 3 above the player, at 29 and 40 ahead, and the package stands 130 to
        // the side, with no road below it.
        Transform near = Place("2140", new Vector3(0, 3, 29)), far = Place("2140", new Vector3(0, 3, 40));
        Transform offRoad = Place("2052", new Vector3(130, 0, 29));
        Device.Seconds(0.5f);
        Assert.True(Body(near).useGravity);
        Assert.False(Body(far).useGravity);
        // An unwoken box keeps its height exactly, since gravity is off for it.
        Assert.Equal(Player.position.y + 3, far.position.y);
        Assert.True(far.gameObject.activeSelf);
        Assert.False(offRoad.gameObject.activeSelf);

        // Moving the player one section on brings the far box within its wake distance.
        MusicPlayerRun.NextSection();
        Device.Seconds(0.2f);
        Assert.True(Body(far).useGravity);
    }

    [Fact]
    public void BallKnocksDownAnObstacleInItsWay() => Fresh.Run(KnockDownScenario);

    static void KnockDownScenario()
    {
        Game.StartToMenu();
        Game.ToRunScreen();
        // The drag aims and releases; the ball and the aim line are read right after, before the
        // obstacle is created.
        Device.Drag(900, 1200);
        Transform ball = Active("2005")[0];
        Vector3 aim = Active("9000")[0].GetComponent<EnvPropLinkALine>().GetDirection();
        // Put in the ball's way before the kick, as a thief drops props on the track.
        Transform obstacle = EnvSection.CreateProp("2100", ball.position - new Vector3(0, 0.3f, 0) + aim * 8);
        Device.Seconds(1);

        Assert.Contains("Die", Triggers(obstacle));
        Assert.False(obstacle.Find("Collider").gameObject.activeSelf);
        // Taking the smaller of y and 360 - y folds left and right turns together, so the fall
        // must face the aim within 1 degree of its angle from forward.
        Assert.Equal(Vector3.Angle(aim, Vector3.forward), Mathf.Min(obstacle.eulerAngles.y, 360 - obstacle.eulerAngles.y), 1);
        Assert.False(ball.gameObject.activeSelf);
    }

    [Fact]
    public void ObstacleTakesOnlyTheFirstStrikeAfterWaking() => Fresh.Run(FirstStrikeScenario);

    static void FirstStrikeScenario()
    {
        Game.StartToMenu();
        // The first box stands 60 ahead, too far to wake in 0.2 seconds, and the second stands 10
        // ahead.
        EnvObstacle2 asleep = Place("2100", new Vector3(0, 0, 60)).GetComponent<EnvObstacle2>();
        EnvObstacle2 awake = Place("2100", new Vector3(0, 0, 10)).GetComponent<EnvObstacle2>();
        Device.Seconds(0.2f);
        asleep.StrikeIt(new Vector3(1, 0, 1));
        awake.StrikeIt(new Vector3(1, 0, 1));
        awake.StrikeIt(new Vector3(-1, 0, 1));

        Assert.DoesNotContain("Die", Triggers(asleep.transform));
        // Two strikes from different sides must leave a single Die after Idle on the awake box,
        // and none on the sleeping one.
        Assert.Equal(new[] { "Idle", "Die" }, Triggers(awake.transform));
        Assert.Equal(315, awake.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ActivityObstaclesActWithinTheirDistanceAtTheirTableSpeed() => Fresh.Run(ActivityScenario);

    static void ActivityScenario()
    {
        Game.StartToMenu();
        // The same obstacle kind at 10 ahead must act while the one at 30 ahead stays Idle.
        Transform near = Place("2101", new Vector3(3, 0, 10)), far = Place("2101", new Vector3(-3, 0, 30));
        Transform speed = Place("2102", new Vector3(0, 0, 15));
        Device.Seconds(0.5f);

        Assert.Contains("Action", Triggers(near));
        Assert.Equal(new[] { "Idle" }, Triggers(far));
        Assert.Contains("Action", Triggers(speed));
        // Kind 2102 must act and run its animator at 0.5.
        Assert.Equal(0.5f, speed.Find("Model").GetComponent<Animator>().speed);
    }

    [Fact]
    public void ObstacleAndDeathTriggersHurtThePlayerAndAClearedObstacleLeavesAProp() => Fresh.Run(HurtScenario);

    static void HurtScenario()
    {
        Game.StartToMenu();
        foreach (string centre in new[] { "ObstacleCenter", "DeathCenter" })
        {
            GameObject go = Player.Find(centre).gameObject;
            // DestroyImmediate removes the old centre component at once, so it cannot take a hurt
            // in the frames before HurtLog is added.
            Object.DestroyImmediate(go.GetComponent<EnvPlayerCenterCollider>());
            go.AddComponent<HurtLog>();
        }
        Transform wall = Place("2103", Vector3.zero);
        Place("2102", Vector3.zero);
        Device.Frames(2);
        // Each centre must receive exactly one hurt from the two props placed at the player.
        Assert.Equal(new[] { "obstacle 100" }, Player.Find("ObstacleCenter").GetComponent<HurtLog>().Hurts);
        Assert.Equal(new[] { "death" }, Player.Find("DeathCenter").GetComponent<HurtLog>().Hurts);

        // Clearing within radius 1 of the player must hide the wall and leave one gold coin taken.
        EnvSection.ClearRangeProp(Player.position, 1);
        Device.Frames(2);
        Assert.False(wall.gameObject.activeSelf);
        Assert.Equal(1, EnvSectionShareData.GetInstance().GoldCoin);
    }

    [Fact]
    public void ThiefRunsDroppingPropsThenRecyclesItself() => Fresh.Run(ThiefScenario);

    static void ThiefScenario()
    {
        Game.StartToMenu();
        // The runner reports speed 20, so the thief is placed relative to a moving player.
        RunnerAtThePlayer(20, 0);
        Transform thief = Place("2110", new Vector3(0, 0, 20));
        Vector3 start = thief.position;
        Device.Seconds(1.5f);

        // In 1.5 seconds the thief must gain more than 20 on its start and drop at least two coins
        // at x 0 between its start and where it stands now.
        Assert.True(thief.position.z > start.z + 20);
        Assert.True(Active("2051").Count >= 2);
        Assert.All(Active("2051"), coin => Assert.True(coin.position.x == 0 && coin.position.z > start.z && coin.position.z < thief.position.z));
        Device.Seconds(2);
        // Two seconds later the thief must have hidden itself.
        Assert.False(thief.gameObject.activeSelf);
    }

    [Fact]
    public void CarHooksACoinFollowsAWaypointGroupAndReleasesTheCoin() => Fresh.Run(CarScenario);

    static void CarScenario()
    {
        Game.StartToMenu();
        // An oncoming car (turned to face the player) with a coin at its hook point Hook0.
        Transform coin = Place("2051", new Vector3(0, 1.5f, 49));
        Transform car = Place("2120", new Vector3(0, 0, 50), "0", 180);
        Transform group = Place("2130", new Vector3(0, 0, 40));
        Vector3 start = group.position;
        Device.Seconds(0.3f);
        Assert.True(car.Find("Header").gameObject.activeSelf);
        Assert.False(car.Find("DistanceObj").gameObject.activeSelf);
        Assert.Same(car.Find("Hook0"), coin.parent);

        // The 3.5 seconds (210 frames) cover both route points, 10 and 20 behind the group's
        // start, and the car must pass within 0.5 of each.
        float[] closest = Closest(car, 3.5f, start + new Vector3(0, 0, -10), start + new Vector3(4, 0, -20));
        Assert.All(closest, distance => Assert.True(distance < 0.5f, "closest " + distance));
        Assert.False(group.gameObject.activeSelf);
        Assert.True(car.Find("DistanceObj").gameObject.activeSelf);
        Assert.True(coin.gameObject.activeSelf);

        // Recycling the car must also hide the coin still held on its hook.
        EnvSection.PropRecycle(car.gameObject);  // as its ground check does once it leaves the road
        Assert.False(coin.gameObject.activeSelf);

        // A car set to a negative speed backs along its own axis, and takes each step of its route
        // for as long as at the positive speed: half a second after it meets the route, it still
        // aims at the route's second point, not along its last step.
        EnvAssistResource.CarId["0"].Speed = "-10";
        // Setting the shared CarId row changes every car placed after it, here within this
        // scenario's own context only.
        Transform reversing = Place("2120", new Vector3(0, 0, 41));
        Place("2130", new Vector3(0, 0, 40));
        Device.Seconds(0.5f);
        // The backing car must still face 180 within 1 degree.
        Assert.Equal(180f, reversing.eulerAngles.y, 1);
    }

    [Fact]
    public void CarCollectsOnlyPropsForAisAndTakesTheRouteStartingNearestToIt() => Fresh.Run(RouteChoiceScenario);

    static void RouteChoiceScenario()
    {
        Game.StartToMenu();
        Transform car = Place("2120", new Vector3(0, 0, 50), "0", 180);
        // The coin is placed on the car's way before the package, which lies further on.
        Transform coin = Place("2051", new Vector3(0, 0, 46)), package = Place("2052", new Vector3(0, 0, 44));
        // Route group 2130 with base data "1" starts 10 before the car.
        Vector3 start = Place("2130", new Vector3(0, 0, 40), "1").position;
        float[] closest = Closest(car, 2.2f, start + new Vector3(4, 0, -10), start + new Vector3(-6, 0, -10));
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(package.gameObject.activeSelf);
        // The car takes the coin off the track without any gold reaching the player, and it leaves
        // the package alone.
        Assert.Equal(0, EnvSectionShareData.GetInstance().GoldCoin);
        Assert.True(closest[0] < 0.5f, "closest " + closest[0]);
        // The car must pass within 0.5 of the route start on the right at x + 4 and stay more than
        // 5 from the one at x - 6.
        Assert.True(closest[1] > 5);
    }

    [Fact]
    public void PhysicsPropsFallWhenWokenArePulledByAMagnetAndFloatOnWater() => Fresh.Run(PhysicsScenario);

    static void PhysicsScenario()
    {
        Game.StartToMenu();
        Transform falling = Place("2140", new Vector3(0, 3, 10));
        // 2141 stands 3 to the left of the box it pulls, and 2142 stands under the floating box on
        // the right.
        Place("2141", new Vector3(-8, 0, 20));
        Transform pulled = Place("2140", new Vector3(-5, 0, 20));
        Place("2142", new Vector3(8, 0, 20));
        Transform floating = Place("2140", new Vector3(8, 0.5f, 20));
        Vector3 fallStart = falling.position, pullStart = pulled.position, floatStart = floating.position;
        Device.Frames(10);
        // After 10 frames in water the box must have drag 1 and be rising.
        Assert.Equal(1, Body(floating).drag);
        Assert.True(floating.position.y > floatStart.y && Body(floating).velocity.y > 0);
        float highest = 0;
        // This waits up to 60 frames for the drag to go back to 0, keeping the highest point
        // reached; the assert after it fails if the drag never resets.
        for (int i = 0; i < 60 && Body(floating).drag != 0; i++)
        {
            Device.Frames(1);
            highest = Mathf.Max(highest, floating.position.y);
        }
        Assert.Equal(0, Body(floating).drag);
        Assert.True(falling.position.y < fallStart.y - 0.1f);
        Assert.True(pulled.position.x < pullStart.x - 0.2f);
        // The falling box must drop more than 0.1, the pulled box must move more than 0.2 left,
        // and the floating box must rise above 1.
        Assert.True(highest > 1);
    }

    [Fact]
    public void KeepersWalkTheNearestPath() => Fresh.Run(PathKeeperScenario);

    static void PathKeeperScenario()
    {
        Game.StartToMenu();
        // The walker at x 0 lies 1 from this path and 1.5 from the other, so this one is the
        // nearer.
        Transform nearPath = Place("2081", new Vector3(-1, 0, 20));
        Place("2081", new Vector3(1.5f, 0, 20));
        Transform walker = Place("2080", new Vector3(0, 0, 20));
        // Keeper 2030 with base data "3" gets a path of its own at 28.
        Transform stepper = Place("2030", new Vector3(0, 0, 28), "3");
        Transform stepperPath = Place("2081", new Vector3(0, 0, 28));
        float[] walkerX = { float.MaxValue, float.MinValue }, stepperX = { float.MaxValue, float.MinValue };
        Device.Seconds(0.2f);
        // After 0.2 seconds of settling, 120 frames record each keeper's lowest and highest x.
        for (int i = 0; i < 2 * 60; i++)
        {
            Device.Frames(1);
            walkerX = new[] { Mathf.Min(walkerX[0], walker.position.x), Mathf.Max(walkerX[1], walker.position.x) };
            stepperX = new[] { Mathf.Min(stepperX[0], stepper.position.x), Mathf.Max(stepperX[1], stepper.position.x) };
        }

        Assert.Contains("Walk", Triggers(walker));
        AssertWalked(nearPath, walkerX);
        AssertWalked(stepperPath, stepperX);
        // The stepper must go from Idle to Walk once, with no other trigger.
        Assert.Equal(new[] { "Idle", "Walk" }, Triggers(stepper));
    }

    [Fact]
    public void KeeperKeepsItsCurrentStepWhenTheRunStarts() => Fresh.Run(KeeperStepScenario);

    static void KeeperStepScenario()
    {
        Game.StartToMenu();
        MusicPlayerData.Instance.gameLevel = 1;
        // The section is rebuilt for level 1 and played, as the menu shows it before a run.
        EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), MusicPlayerDataAssist.GetSectionLevel());
        EnvSection.PlayIt();
        Device.Seconds(1.5f);
        Transform keeper = Active("2030")[0];
        // Before the run starts, the nearest 2030 keeper must already be running after two Idle
        // triggers.
        Assert.Equal(new[] { "Idle", "Idle", "Run" }, Triggers(keeper));

        float x = keeper.position.x;
        Device.Tap("MusicMainPanel/BtnStart");
        Device.Seconds(0.3f);
        // Tapping start must not reset the keeper: within 0.3 seconds it must move more than 0.25
        // further along x.
        Assert.True(keeper.position.x > x + 0.25f, "keeper moved " + (keeper.position.x - x));
    }

    [Fact]
    public void PathCreatorExamplesFollowGenerateAndPlace() => Fresh.Run(PathExampleScenario);

    static void PathExampleScenario()
    {
        // No game start is needed here, since the path examples use only their own objects.
        PathCreator creator = new GameObject("Path").AddComponent<PathCreator>();
        // The path runs 10 along z and then 10 along x, 20 in all.
        creator.points = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
        PathFollower follower = new GameObject("Follower").AddComponent<PathFollower>();
        follower.pathCreator = creator;
        follower.endOfPathInstruction = EndOfPathInstruction.Stop;

        var waypoints = new Transform[3];
        for (int i = 0; i < 3; i++) waypoints[i] = new GameObject("Waypoint" + i).transform;
        waypoints[1].position = new Vector3(10, 0, 0);
        waypoints[2].position = new Vector3(10, 0, 10);
        GameObject generated = new GameObject("Generated");
        generated.AddComponent<GeneratePathExample>().waypoints = waypoints;

        PathPlacer placer = new GameObject("Placer").AddComponent<PathPlacer>();
        placer.pathCreator = creator;
        placer.prefab = new GameObject("Cone");
        placer.holder = new GameObject("Holder");
        placer.TriggerUpdate();
        // Seven cones are placed along the 20 units, the second 3 from the start on the first leg.
        Assert.Equal(7, placer.holder.transform.childCount);
        Game.AssertNear(new Vector3(0, 0, 3), placer.holder.transform.GetChild(1).position, 0.01f);

        Device.Frames(60);
        // After 60 frames the follower is 5 along the path, and the generated object is 8 along
        // its first waypoint leg.
        Game.AssertNear(new Vector3(0, 0, 5), follower.transform.position, 0.01f);
        Game.AssertNear(new Vector3(8, 0, 0), generated.transform.position, 0.01f);
        Assert.NotNull(generated.GetComponent<TrailRenderer>());
        Device.Seconds(4);
        // Five units per 60 frames takes the follower past the 20-unit end within the 4 extra
        // seconds, so Stop holds it at the end facing along x, a yaw of 90.
        Game.AssertNear(new Vector3(10, 0, 10), follower.transform.position, 0.01f);
        Assert.Equal(90, follower.transform.eulerAngles.y, 2);
        // The generated object keeps going round a closed loop of 10 + 10 + √200 ≈ 34.14; having
        // gone 40, it is 40 - 34.14 ≈ 5.86 along the first leg.
        Game.AssertNear(new Vector3(40 - 20 - Mathf.Sqrt(200), 0, 0), generated.transform.position, 0.01f);

        // The follower at z 10 stays there on a new path whose creator stands at z 7 (path z 3).
        creator.transform.position = new Vector3(0, 0, 7);
        creator.bezierPath = new BezierPath(new[] { Vector3.zero, new Vector3(0, 0, 6) }, false, PathSpace.xyz);
        Device.Frames(1);
        Assert.InRange(follower.transform.position.z, 10f, 10.2f);
        placer.TriggerUpdate();
        // Rebuilding on the new 6-unit path must drop the old cones and leave two.
        Assert.Equal(2, placer.holder.transform.childCount);
    }
}
