using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The track: EnvSection's entry points, called as props, panels and tools call them, on
/// the data in src/Resources.
/// </summary>
public class TrackTests
{
    // ---- helpers ----

    /// <summary>A section subject as a run would be: where it is, its state bits, and the calls it gets.</summary>
    class Subject : IEnvSection
    {
        public Vector3 Pos = new Vector3(0, 0, 12);
        public int State;
        public readonly List<string> Calls = new List<string>();
        public Vector3 EnvSectionPosition() { return Pos; }
        public float EnvSectionSpeed() { return 0; }
        public int EnvSectionState() { return State; }
        public void EnvSectionSpaceStart(Vector3 pos, int baseData) { Calls.Add("SpaceStart " + pos.y + " " + baseData); }
        public void EnvSectionSpaceEnd(Vector3 pos) { Calls.Add("SpaceEnd " + pos.y); }
        public void EnvSectionRealWordStart(Vector3 pos) { Calls.Add("RealStart " + pos.z); }
        public void EnvSectionRealWordEnd(Vector3 pos) { Calls.Add("RealEnd " + pos.z); }
    }

    /// <summary>A task caller, as a run panel would be.</summary>
    class TaskCaller : ITaskSection
    {
        public readonly List<string> Calls = new List<string>();
        public TaskClass Task;
        public void OnTaskInit(TaskClass data) { Task = data; Calls.Add("init"); }
        public void OnTaskFinish() { Calls.Add("finish"); }
        public void OnTaskCurrent(int value) { Calls.Add("current " + value); }
    }

    static List<Vector3> Roads() { return Game.ActiveInPool("RoadName").Select(t => t.position).OrderBy(p => p.y).ThenBy(p => p.x).ThenBy(p => p.z).ToList(); }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    /// <summary>Which unit a road along z was built from, told by its keeper: "1" unit 101, "2" unit 102, "" none (103).</summary>
    static string UnitOn(float roadZ)
    {
        Transform keeper = Game.ActiveInPool("PropName", "2030").FirstOrDefault(t => t.position.z >= roadZ && t.position.z < roadZ + 68);
        return keeper == null ? "" : keeper.GetComponent<EnvNodeBase>().BaseData;
    }

    static string UnitSign(string unitId) { return unitId == "101" ? "1" : unitId == "102" ? "2" : ""; }

    /// <summary>The props that a stretch's logic (Common, Space or Subway) keeps track of.</summary>
    static int Tracked(EnvSectionLogic logic)
    {
        object logicBase = typeof(EnvSectionLogic).GetField("SLogicBase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logic);
        return ((IList)typeof(EnvSectionLogicBase).GetField("_listProp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logicBase)).Count;
    }

    /// <summary>Points Application.dataPath at a temporary copy of the output's tables, as the table tools write there.</summary>
    static void TablesInTempCopy()
    {
        string root = Game.TempFolder();
        string tables = Path.Combine(root, "Resources", "Data", "Json");
        Directory.CreateDirectory(tables);
        foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data", "Json")))
        {
            File.Copy(file, Path.Combine(tables, Path.GetFileName(file)));
        }
        Engine.DataPath = root;
    }

    /// <summary>A table as JSON with its rows in key order (the save functions sort the keys).</summary>
    static string Json(IDictionary table)
    {
        var rows = new SortedDictionary<string, object>(System.StringComparer.Ordinal);
        foreach (DictionaryEntry row in table) rows.Add((string)row.Key, row.Value);
        return JsonMapper.ToJson(rows);
    }

    // ---- what the track does ----

    [Fact]
    public void ShowItBuildsTheLevelAndTheNextRoadComesOnAGoalAndOnTheRoadTrigger() => Fresh.Run(BuildScenario);

    static void BuildScenario()
    {
        Game.StartToMenu();
        // Level 0 is unit 103 on three roads: the road, its props, and its coin group placed by the group's matrix.
        Assert.Equal(new[] { V(0, 0, 0), V(0, 0, 68), V(0, 0, 136) }, Roads());
        Assert.Equal(new[] { 14f, 82f, 150f }, Game.ActiveInPool("PropName", "2005").Select(t => t.position.z).OrderBy(z => z));
        Assert.Equal(new[] { 20f, 24f, 28f, 88f, 92f, 96f, 156f, 160f, 164f }, Game.ActiveInPool("PropName", "2050").Select(t => t.position.z).OrderBy(z => z));
        Assert.All(Game.ActiveInPool("PropName", "2050"), t => Assert.Equal(0.3f, t.position.y, 3));

        Game.ToRunScreen();
        // A goal on the guide level's straight shot lays the fourth road.
        Game.Shoot(540, 3);
        Assert.Equal(V(0, 0, 204), Roads().Last());

        // A body that is not the player passes the second road's trigger first: no road, and the
        // trigger stays armed for the player's prop centre.
        GameObject body = new GameObject("Body");
        body.AddComponent<BoxCollider>();
        body.AddComponent<Rigidbody>().useGravity = false;
        body.transform.position = V(0, 0, 68 + 64);
        Device.Frames(2);
        Assert.Equal(V(0, 0, 204), Roads().Last());
        Object.Destroy(body);
        MusicPlayerRun.GetPlayer().transform.position = V(0, 0, 68 + 64);
        Device.Frames(2);
        Assert.Equal(V(0, 0, 272), Roads().Last());
        Assert.Equal(5, Roads().Count);
    }

    [Fact]
    public void TheRoadQueueKeepsFiveRecyclesPropsWithNoGroundAndHideItClearsAll() => Fresh.Run(QueueScenario);

    static void QueueScenario()
    {
        Game.StartToMenu();
        for (int i = 0; i < 4; i++) EnvSection.CreateSectionRoad();
        Assert.Equal(new[] { 136f, 204f, 272f, 340f, 408f }, Roads().Select(p => p.z));

        // The coins of the two recycled roads have no ground below any more; a coin off the road neither.
        Transform off = EnvSection.CreateProp("2051", V(500, 0, 300));
        Device.Seconds(0.5f);
        Assert.Equal(new[] { 156f, 160f, 164f }, Game.ActiveInPool("PropName", "2050").Select(t => t.position.z).Where(z => z < 200).OrderBy(z => z));
        Assert.False(off.gameObject.activeSelf);

        EnvSection.HideIt();
        Assert.Empty(Game.ActiveInPool("RoadName"));
        Assert.Empty(Game.ActiveInPool("PropName"));
    }

    [Fact]
    public void AssistTablesBuildOtherModesAndAChainRoadLoopsUntilBreakCycle() => Fresh.Run(ChainScenario);

    static void ChainScenario()
    {
        // A chain table read first loads the road table it is built from.
        Assert.Equal(new[] { "1" }, EnvSectionResource.RoadAssChainScene.Keys);
        Assert.Equal(2, EnvSectionResource.RoadChainScene["4"].Count);
        Game.StartToMenu();
        MusicPlayerRunController player = MusicPlayerRun.GetPlayer();
        // Level 3's drawn entry (10300) belongs to mode 1: EnvRoadAss / EnvUnitAss (unit 201 on road 1002,
        // with a real-world prop), whatever the level key's own row says.
        EnvSectionResource.LevelIdScene["3"].BelongMode = "0";
        EnvSection.ShowIt(player, 3);
        Assert.Equal(new[] { "1002", "1002", "1002" }, Game.ActiveInPool("RoadName").Select(t => t.name));
        Assert.Equal(3, Game.ActiveInPool("PropName", "2061").Count);

        // Level 2 is "1|4|2": road 1 (unit 101), road 4 (101), then road 4's chain "1|2*3" loops: 101, X, 101,
        // X... BreakCycle lets the step in hand end (X), then road 2 (102, 101), then road 4 (101) and its chain again.
        EnvSection.ShowIt(player, 2);
        List<string> chain = EnvSectionResource.RoadChainScene["4"];
        string x = UnitSign(EnvSectionResource.RoadIdScene[chain[1]].pDList()[0]);
        var built = new List<string> { UnitOn(0), UnitOn(68), UnitOn(136) };
        for (int road = 3; road < 13; road++)
        {
            if (road == 7) EnvSection.BreakCycle();
            EnvSection.CreateSectionRoad();
            built.Add(UnitOn(road * 68));
        }
        Assert.Equal(new[] { "1", "1", "1", x, "1", x, "1", x, "2", "1", "1", "1", x }, built);
    }

    [Fact]
    public void PropsAreCreatedRecycledAndFoundById() => Fresh.Run(PropsScenario);

    static void PropsScenario()
    {
        Game.StartToMenu();
        Transform coin = EnvSection.CreateProp("2051", V(0, 0, 40));
        Transform keeper = EnvSection.CreateProp("2030", "2", V(1, 0, 50));
        Transform wall = EnvSection.CreateProp("2103", "0", V(2, 0, 60), V(0, 90, 0), V(2, 2, 2));
        Assert.Equal("PropName", coin.parent.name);
        Assert.Equal(V(0, 0, 40), coin.position);
        Assert.Equal("2", keeper.GetComponent<EnvNodeBase>().BaseData);
        Assert.Equal(90f, wall.eulerAngles.y, 3);
        Assert.Equal(V(2, 2, 2), wall.localScale);
        Assert.Equal(new[] { V(2, 0, 60) }, EnvSection.GetProp_PRS("2103").Select(p => p._position));

        // Recycled to the pool, and the next coin reuses it.
        EnvSection.PropRecycle(coin.gameObject);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Same(coin, EnvSection.CreateProp("2051", V(0, 0, 44)));

        EnvSection.CreateProp("2051", V(0, 0, 48));
        EnvSection.PropRecycle_Name("2051");
        Assert.Empty(EnvSection.GetProp_PRS("2051"));

        EnvSection.PropRecycleLogic_GameObject(keeper.gameObject);
        Assert.Empty(EnvSection.GetProp_PRS("2030"));

        EnvSection.PropRecycle_GameObject(wall.gameObject, "2052", V(3, 0, 70), V(0, 0, 0), V(1, 1, 1));
        Assert.Empty(EnvSection.GetProp_PRS("2103"));
        Assert.Equal(new[] { V(3, 0, 70) }, EnvSection.GetProp_PRS("2052").Select(p => p._position));
    }

    [Fact]
    public void RangeCallsResetAndClearPropsAndAssistAndPlayerAreSwapped() => Fresh.Run(RangeScenario);

    static void RangeScenario()
    {
        Game.StartToMenu();
        Transform near = EnvSection.CreateProp("2100", V(0, 0, 40));
        Transform far = EnvSection.CreateProp("2100", V(0, 0, 140));
        near.position = V(3, 0, 41);
        far.position = V(3, 0, 141);
        EnvSection.ResetRangeProp(V(0, 0, 40), 10);
        Assert.Equal(V(0, 0, 40), near.position);
        Assert.Equal(V(3, 0, 141), far.position);

        // A wall cleared in range leaves its spawn-after coin half a unit above it.
        Transform wall = EnvSection.CreateProp("2103", V(2, 0, 50));
        Transform farWall = EnvSection.CreateProp("2103", V(2, 0, 150));
        EnvSection.ClearRangeProp(V(0, 0, 50), 10);
        Assert.False(wall.gameObject.activeSelf);
        Assert.True(farWall.gameObject.activeSelf);
        Assert.Equal(new[] { V(2, 0.5f, 50) }, EnvSection.GetProp_PRS("2051").Select(p => p._position));

        Transform keeper = EnvSection.CreateProp("2030", V(0, 0, 60));
        keeper.SetParent(MusicPlayerRun.GetPlayer().transform);
        EnvSection.IndependentProp(keeper.gameObject);
        Assert.Equal("PropName", keeper.parent.name);

        // Assist 0's aim lines (9000) become assist 1's (9002) where they were; role 1 replaces the player.
        List<Vector3> lines = EnvSection.GetProp_PRS("9000").Select(p => p._position).ToList();
        EnvSectionAssist.RefreshAssist(0, 1);
        Assert.Empty(EnvSection.GetProp_PRS("9000"));
        Assert.Equal(lines.OrderBy(p => p.z), EnvSection.GetProp_PRS("9002").Select(p => p._position).OrderBy(p => p.z));
        EnvSectionAssist.RefreshPlayer(1);
        Device.Frames(1);
        Assert.Equal("Player1(Clone)", MusicPlayerRun.GetPlayer().name);
        Assert.Equal(V(0, 0, 12), MusicPlayerRun.GetPlayer().transform.position);
    }

    [Fact]
    public void TransferGoesToSpaceThenSubwayAndARealWorldPropBringsTheTrackBack() => Fresh.Run(TransferScenario);

    static void TransferScenario()
    {
        Game.StartToMenu();
        var subject = new Subject();
        EnvSection.ShowIt(subject, 1);
        EnvSection.PlayIt();
        Transform player = MusicPlayerRun.GetPlayer().transform;

        // The player picks up a transfer prop (base data 20000: EnvLevelFix, assist tables, road 1002).
        EnvSection.CreateProp("2060", player.position);
        Device.Frames(10);
        Assert.Equal(new[] { "SpaceStart 1000 20000", "SpaceEnd 1000" }, subject.Calls);
        Assert.Equal(new[] { 0f, 68f, 136f, 204f }, Roads().Where(p => p.y == 1000).Select(p => p.z));

        // Recycling while in space goes to the space stretch's logic.
        int spaceProps = Tracked(SpaceSectionLogic.Instance);
        EnvSection.PropRecycleLogic_GameObject(Game.ActiveInPool("PropName", "2005").First(t => t.position.y > 999).gameObject);
        Assert.Equal(spaceProps - 1, Tracked(SpaceSectionLogic.Instance));

        // A transfer from space goes on to the subway stretch.
        subject.Pos = V(0, 1000, 20);
        EnvSection.Transfer("20000");
        Assert.Equal("SpaceStart 2000 20000", subject.Calls.Last());
        Assert.Equal(4, Roads().Count(p => p.y == 2000));
        int subwayProps = Tracked(SubwaySectionLogic.Instance);
        EnvSection.PropRecycleLogic_GameObject(Game.ActiveInPool("PropName", "2005").First(t => t.position.y > 1999).gameObject);
        Assert.Equal(subwayProps - 1, Tracked(SubwaySectionLogic.Instance));

        // The subway road's real-world prop brings the subject back to where it left the real world.
        player.position = Game.ActiveInPool("PropName", "2061").First(t => t.position.y > 1999).position;
        Device.Frames(10);
        Assert.Equal(new[] { "RealStart 12", "RealEnd 12" }, subject.Calls.Where(c => c.StartsWith("Real")));
        Assert.Equal(new[] { V(0, 0, 0), V(0, 0, 68), V(0, 0, 136) }, Roads());
    }

    [Fact]
    public void BranchesLayRoadsFromTheBranchPointAndStealthLaysAUnitsProps() => Fresh.Run(BranchScenario);

    static void BranchScenario()
    {
        Game.StartToMenu();
        Vector3 at = V(0, 0, 100);
        EnvSection.CreateProp("2070", at);
        // A branch needs a full queue of five roads.
        EnvSection.SelectRightSide(at);
        Assert.Equal(3, Roads().Count);
        EnvSection.CreateSectionRoad();
        EnvSection.CreateSectionRoad();

        // The two oldest roads stay; three new ones run from the branch point, turned as it is.
        EnvSection.SelectRightSide(at);
        Assert.Equal(new[] { V(0, 0, 0), V(0, 0, 68), V(0, 0, 100), V(68, 0, 100), V(136, 0, 100) }, Roads());
        Assert.All(Game.ActiveInPool("RoadName").Where(t => t.position.x > 0), t => Assert.Equal(90f, t.eulerAngles.y, 3));

        // A custom branch takes a fixed level (20000 and up): 20001 is "1|2", units 101, 102, 101.
        EnvSection.SelectCustomSide(at, "19999");
        Assert.Empty(Game.ActiveInPool("PropName", "2030"));
        EnvSection.SelectCustomSide(at, "20001");
        Assert.Equal(5, Roads().Count);
        List<Transform> keepers = Game.ActiveInPool("PropName", "2030").OrderBy(k => k.position.x).ToList();
        Assert.Equal(new[] { "1", "2", "1" }, keepers.Select(k => k.GetComponent<EnvNodeBase>().BaseData));
        Assert.Equal(new[] { 34.5f, 102.5f, 170.5f }, keepers.Select(k => (float)System.Math.Round(k.position.x, 3)));

        // Stealth props (unit 1101 of the assist tables) are laid only while the subject's state bit 6 is set.
        var subject = new Subject();
        EnvSection.ShowIt(subject, 3);
        EnvSection.StealthSection(V(0, 0, 50), V(0, 90, 0), "1101");
        Assert.Empty(Game.ActiveInPool("PropName", "2051"));
        subject.State = 1 << EnvSectionGlobalData.StealthSkill;
        EnvSection.StealthSection(V(0, 0, 50), V(0, 90, 0), "1101");
        Assert.Equal(new[] { 0f, 4f, 8f }, Game.ActiveInPool("PropName", "2051").Select(t => (float)System.Math.Round(t.position.x, 3)).OrderBy(v => v));
    }

    [Fact]
    public void TheSkyFollowsTheLevelAndTheCallsWithItsFog() => Fresh.Run(SkyScenario);

    static void SkyScenario()
    {
        Game.StartToMenu();
        Transform sky = GameObject.Find("SkyBoxManager").transform;
        MusicPlayerRunController player = MusicPlayerRun.GetPlayer();
        EnvSection.ShowIt(player, 1);
        EnvSection.PlayIt();
        Assert.Equal("1", EnvSection.GetSectionSkyBox());
        Assert.Equal("TTM_Sky_model1(Clone)", sky.GetChild(sky.childCount - 1).name);
        Assert.True(RenderSettings.fog);
        Assert.Equal(EnvSkyBoxGlobalData.FogColor[1], RenderSettings.fogColor);
        Assert.Equal(EnvSkyBoxGlobalData.AmbientColor[1], RenderSettings.ambientSkyColor);

        EnvSection.SelectSkyDirect("0");
        Device.Frames(1);
        Assert.Equal("0", EnvSection.GetSectionSkyBox());
        Assert.Equal(new[] { "TTM_Sky_model0(Clone)" }, Enumerable.Range(0, sky.childCount).Select(i => sky.GetChild(i).name));
        Assert.Equal(EnvSkyBoxGlobalData.FogColor[0], RenderSettings.fogColor);

        EnvSection.SelectSkyWithLevel("3");
        Assert.Equal("1", EnvSection.GetSectionSkyBox());

        EnvSection.SelectSkyHeight(50);
        player.transform.position = V(3, 0, 100);
        Device.Frames(1);
        Assert.Equal(V(3, 50, 100), sky.position);

        EnvSection.HideIt();
        Device.Frames(1);
        Assert.Equal(0, sky.childCount);
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void TheTrackBendsByTheLevelsDeformStepsPausedByStateBit8() => Fresh.Run(BendScenario);

    static void BendScenario()
    {
        Game.StartToMenu();
        Material road = EnvAssistResource.MaterialList.Single();
        // The game's own switch: while CurveLock is 1 every step is flat.
        ShaderDeformGlobalData.CurveLock = 0;
        var subject = new Subject();
        // Seeded so that level 1's group "1*2|2" picks deform 1 (x from -1 to 1) for its first slot.
        Random.InitState(1);
        EnvSection.ShowIt(subject, 1);
        EnvSection.PlayIt();
        Device.Frames(60);
        float bent = road.GetVector("_QOffset").x;
        Assert.InRange(bent, -0.9f, -0.7f);

        subject.State = 1 << EnvSectionGlobalData.StopSkill;
        Device.Frames(120);
        Assert.Equal(bent, road.GetVector("_QOffset").x);

        subject.State = 0;
        Device.Frames(120);
        Assert.InRange(road.GetVector("_QOffset").x, bent + 0.2f, bent + 0.6f);

        EnvSection.HideIt();
        Assert.Equal(Vector4.zero, road.GetVector("_QOffset"));
    }

    [Fact]
    public void TasksInitCountAndFinishOnceForTheirCaller() => Fresh.Run(TaskScenario);

    static void TaskScenario()
    {
        var caller = new TaskCaller();
        EnvSection.TaskShow(caller);
        EnvSection.TaskInit("0");
        // Table row 0 is "1:3|1:5" with rewards "0*50|0*100": one is picked.
        Assert.Equal(1, caller.Task.TaskId);
        Assert.Equal(caller.Task.TaskCount == 3 ? new[] { "0", "50" } : new[] { "0", "100" }, caller.Task.TaskReward);
        EnvSection.TaskCollection(TaskType.None);
        for (int i = 0; i < caller.Task.TaskCount + 2; i++) EnvSection.TaskCollection((TaskType)1);
        var expected = new List<string> { "init" };
        for (int i = 1; i < caller.Task.TaskCount; i++) expected.Add("current " + i);
        expected.Add("finish");
        Assert.Equal(expected, caller.Calls);

        EnvSection.TaskHide();
        EnvSection.TaskInit("0");
        EnvSection.TaskCollection((TaskType)1, 10);
        Assert.Equal(expected, caller.Calls);
    }

    [Fact]
    public void EffectsSpawnUnderTheirParentAndTimeOutAndObjectsTurn() => Fresh.Run(EffectScenario);

    static void EffectScenario()
    {
        Game.StartToMenu();
        Transform effect = EnvSpawnDic.Instance.SpawnEffect("GoalEffect", "Prefabs/World/Effect/GoalEffect");
        Assert.Equal("EnvDic/EffectName/GoalEffect", effect.parent.parent.name + "/" + effect.parent.name + "/" + effect.name);
        Device.Seconds(0.9f);
        Assert.True(effect.gameObject.activeSelf);
        Device.Seconds(0.2f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Same(effect, EnvSpawnDic.Instance.SpawnEffect("GoalEffect", "Prefabs/World/Effect/GoalEffect"));

        // A coin's model turns at 180 degrees a second.
        Transform model = EnvSection.CreateProp("2051", V(0, 0, 40)).Find("Model");
        Device.Seconds(0.5f);
        Assert.Equal(90f, model.localEulerAngles.y, 1);
    }

    [Fact]
    public void RoadsTakeTheirLightmapEntries() => Fresh.Run(LightmapScenario);

    static void LightmapScenario()
    {
        Game.StartToMenu();
        MeshRenderer mesh = Game.ActiveInPool("RoadName")[0].Find("RoadMesh/Road_1001").GetComponent<MeshRenderer>();
        Assert.Equal(0, mesh.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0, 0), mesh.lightmapScaleOffset);
        EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), 3);
        mesh = Game.ActiveInPool("RoadName")[0].Find("RoadMesh/Road_1002").GetComponent<MeshRenderer>();
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.5f, 0), mesh.lightmapScaleOffset);
    }

    [Fact]
    public void SectionTablesAddAndSaveRowsThatLoadBack() => Fresh.Run(SectionTablesScenario);

    static void SectionTablesScenario()
    {
        // On a machine whose locale writes decimals with a comma, the tables keep their dots.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        TablesInTempCopy();
        Dictionary<string, EnvLevelIDData> levels = EnvSectionData.LoadJson_LevelID("EnvLevelID");
        EnvSectionData.AddJson(ref levels);
        Assert.Equal(levels["11100"].Grammar, levels["11101"].Grammar);
        EnvSectionData.SaveJson(levels, "EnvLevelIDSaved");
        Assert.Equal(Json(levels), Json(EnvSectionData.LoadJson_LevelID("EnvLevelIDSaved")));

        Dictionary<string, EnvRoadIDData> roads = EnvSectionData.LoadJson_RoadID("EnvRoadID");
        EnvSectionData.AddJson(ref roads);
        Assert.Equal(roads["5"].DList, roads["6"].DList);
        EnvSectionData.SaveJson(roads, "EnvRoadIDSaved");
        Assert.Equal(Json(roads), Json(EnvSectionData.LoadJson_RoadID("EnvRoadIDSaved")));

        // SaveJson_Node reads a unit laid out in the editor's scene: one road, props, and groups.
        var unitRoot = new GameObject("UnitInfoParent").transform;
        var roadItem = new GameObject("RoadItem").transform;
        roadItem.SetParent(unitRoot);
        var road = new GameObject("1002_Road").AddComponent<EnvNodeBase>();
        road.transform.SetParent(roadItem);
        var propItem = new GameObject("PropItem").transform;
        propItem.SetParent(unitRoot);
        var ball = new GameObject("2005 (1)").AddComponent<EnvNodeBase>();
        ball.BaseData = "3";
        ball.transform.SetParent(propItem);
        ball.transform.localPosition = V(1, 0.5f, 14);
        var group = new GameObject("Group_Coins").transform;
        group.SetParent(propItem);
        group.localPosition = V(0, 0, 20);
        var coin = new GameObject("2050_a").AddComponent<EnvNodeBase>();
        coin.transform.SetParent(group);
        coin.transform.localPosition = V(0, 0, 4);

        Dictionary<string, EnvUnitInfoData> units = EnvSectionData.LoadJson_UnitInfo("EnvUnitInfo");
        EnvSectionData.AddJson(ref units);
        EnvSectionData.SaveJson_Node("1102", ref units);
        Assert.Equal(new[] { "1002 0*0*0^0*0*0^1*1*1 0", "2005 1*0.5*14^0*0*0^1*1*1 3" }, units["1102"].Data.Select(d => d.CID + " " + d.DMatrix + " " + d.BaseData));
        Assert.Equal("Group_Coins 0*0*20^0*0*0^1*1*1 2050 0*0*4^0*0*0^1*1*1", string.Join(" ", units["1102"].DataGroup.Select(g => g.GroupName + " " + g.GroupMatrix + " " + g.Data[0].CID + " " + g.Data[0].DMatrix)));
        EnvSectionData.SaveJson(units, "EnvUnitInfoSaved");
        Assert.Equal(Json(units), Json(EnvSectionData.LoadJson_UnitInfo("EnvUnitInfoSaved")));
    }

    [Fact]
    public void AssistConfuseAndSectionToolTablesLoadBackWhatWasSaved() => Fresh.Run(RoundTripScenario);

    static void RoundTripScenario()
    {
        TablesInTempCopy();
        Dictionary<string, WayPointGroupData> waypoints = EnvAssistData.LoadJson_WayPointGroup();
        EnvAssistData.AddJson_ChildID(ref waypoints, "0");
        EnvAssistData.AddJson_NewID(ref waypoints, "2");
        Assert.Equal(2, waypoints["0"].Data.Count);
        Assert.Equal("swerve", waypoints["0"].GroupDes);
        Assert.Equal("0*0*0", waypoints["2"].Data[0].GrammarPos);
        Dictionary<string, LightMapList> lightMap = EnvAssistData.LoadJson_LightMap();
        lightMap["RoadMesh"].lstLightMapData[0].lightMapOffset = "1|1|0.25|0";
        Dictionary<string, EnvUnitPathData> paths = EnvSectionData.LoadJson_UnitPath();
        paths.Remove("2031");

        EnvAssistData.SaveJson(waypoints);
        EnvAssistData.SaveJson_SEHLightMap(lightMap);
        EnvSectionData.SaveJson(paths);
        var reborn = new Dictionary<string, EnvRebornGroupData> { { "0", new EnvRebornGroupData { Grammar = "1*2", Des = "d" } } };
        EnvAssistData.SaveJson(reborn);
        var confuse = new Dictionary<string, string> { { "b", "2" }, { "a", "1" } };
        EnvConfuseData.SaveJson(confuse);
        var des = new Dictionary<string, EnvUnitDesData>();
        EnvSectionData.AddJson(ref des, 101);
        EnvSectionData.SaveJson(des);
        var counts = new Dictionary<string, string> { { "2005", "4" }, { "1001", "5" } };
        EnvSectionData.SaveJson(counts, "SectionRoadSaved");
        var stats = new Dictionary<string, List<EnvStatisticsData>> { { "1", new List<EnvStatisticsData> { new EnvStatisticsData { Index = "2005", Count = "3" } } } };
        EnvSectionData.SaveJson(stats, EnvSectionData.LevelInfoStatisticsPath);

        // Resources keeps what it read: drop it, as the editor refreshes its assets after a save.
        Engine.Reset();
        Assert.Equal(Json(waypoints), Json(EnvAssistData.LoadJson_WayPointGroup()));
        Assert.Equal(Json(lightMap), Json(EnvAssistData.LoadJson_LightMap()));
        Assert.Equal(Json(paths), Json(EnvSectionData.LoadJson_UnitPath()));
        Assert.Equal(Json(reborn), Json(EnvAssistData.LoadJson_RebornGroup()));
        Assert.Equal(new[] { "a 1", "b 2" }, EnvConfuseData.LoadJson_ConfuseInfo().Select(c => c.Original + " " + c.Confuse));
        Assert.Equal(Json(des), Json(EnvSectionData.LoadJson_UnitDes()));
        Assert.Equal(new[] { "1001 5", "2005 4" }, EnvSectionData.LoadJson_SectionInfo("SectionRoadSaved").Select(c => c.Index + " " + c.Count));
        Assert.Equal(Json(stats), Json(EnvSectionData.LoadJson_UnitInfoStatistics(EnvSectionData.LevelInfoStatisticsPath)));
    }

    // ---- rules ----

    [Fact]
    public void IdsBelow1999AreRoadsAndAboveAreProps() => Fresh.Run(IdRangeScenario);

    static void IdRangeScenario()
    {
        Game.StartToMenu();
        Assert.All(Game.ActiveInPool("RoadName"), t => Assert.True(t.name.CompareTo(EnvSectionGlobalData.RoadMaxId) < 0));
        Assert.All(Game.ActiveInPool("PropName"), t => Assert.True(t.name.CompareTo(EnvSectionGlobalData.RoadMaxId) > 0));
        // New table ids are taken per range: the next road below 1999, the next prop below 2999.
        Dictionary<string, EnvUnitPathData> paths = EnvSectionData.LoadJson_UnitPath();
        EnvSectionData.AddJson(ref paths, 0);
        EnvSectionData.AddJson(ref paths, 1);
        Assert.Equal(paths["1002"].Path, paths["1003"].Path);
        Assert.Equal(paths["2142"].Path, paths["2143"].Path);
        // Ids are compared as numbers: a table of three-digit roads takes the next one after 999.
        var shortIds = new Dictionary<string, EnvUnitPathData> { { "998", paths["1002"] }, { "999", paths["1001"] }, { "2005", paths["2005"] } };
        EnvSectionData.AddJson(ref shortIds, 0);
        Assert.Equal(paths["1001"].Path, shortIds["1000"].Path);
        var unit = new EnvUnitInfoData();
        unit.Data.Add(new EnvUnitInfoDataSingle { CID = "999" });
        unit.Data.Add(new EnvUnitInfoDataSingle { CID = "2005" });
        Assert.Equal(new[] { "999" }, unit.GetRoadList());
        Assert.Equal(new[] { "2005" }, unit.GetItemList());
    }

    [Fact]
    public void DotDecimalsReadTheSameOnACommaDecimalDevice() => Fresh.Run(LocaleScenario);

    static void LocaleScenario()
    {
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game.StartToMenu();
        Assert.All(Game.ActiveInPool("PropName", "2050"), t => Assert.Equal(0.3f, t.position.y, 3));
        Assert.Equal(0.5f, EnvAssistResource.MotionCommandIdEx["2"][0].Time);
    }

    [Fact]
    public void MissingKeysFallBack() => Fresh.Run(MissingKeyScenario);

    static void MissingKeyScenario()
    {
        Game.StartToMenu();
        Transform sky = GameObject.Find("SkyBoxManager").transform;
        // Level 301 has no sky row: level / 100 (row 3, sky 1) is taken; 5000 has neither.
        Assert.Equal("0", EnvSection.GetSectionSkyBox());
        EnvSection.SelectSkyWithLevel("301");
        Assert.Equal("1", EnvSection.GetSectionSkyBox());
        EnvSection.SelectSkyWithLevel("5000");
        Device.Frames(1);
        Assert.Equal(0, sky.childCount);
        Assert.Equal(Color.red, RenderSettings.fogColor);

        // Every level key draws one of (100 + L) * 100 .. + 30; only the first is in the table.
        for (int level = 0; level < 12; level++) EnvSection.ShowIt(MusicPlayerRun.GetPlayer(), level);
        Assert.Equal(3, Roads().Count);

        var caller = new TaskCaller();
        EnvSection.TaskShow(caller);
        EnvSection.TaskInit("9");
        EnvSection.TaskCollection((TaskType)1, 10);
        Assert.Empty(caller.Calls);
    }
}
