/*
 * Resolves which road and unit entries a section plays, and holds the shared constants and small
 * record types around it. InitLevel picks one level entry: a random id inside the level's block,
 * or the fixed entry named by baseData. It splits that entry's Grammar into a list of road keys
 * and sets the mode from its BelongMode. Every later getter indexes that key list with the
 * caller's level position (and road position where it takes one), then reads either the Main
 * (play) tables or the Ass (fix) tables, depending on the mode. The tables are taken from
 * EnvSectionResource the first time InitLevel runs on an instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvSectionDataBase
{
    //状态机
    private SectionEditorMode _mode;
    //章节横幅
    private List<string> _levelScene;
    
    //关卡面板play的Level内容
    private Dictionary<string, EnvLevelIDData> _levelIdScene;
    //关卡面板play的Road内容
    private Dictionary<string, EnvRoadIDData> _roadIdScene;
    //关卡面板play的Unit内容
    private Dictionary<string, EnvUnitInfoData> _unitInfoScene;
    //关卡面板play的UnitPath内容
    private Dictionary<string, EnvUnitPathData> _unitPathScene;
    //关卡面板play的RoadChain内容
    private Dictionary<string, List<string>> _roadChainScene;

    //关卡面板Fix的Level内容
    private Dictionary<string, EnvLevelIDData> _levelFixScene;
    //关卡面板Fix的Road内容
    //Fix面板专用
    private Dictionary<string, EnvRoadIDData> _roadAssScene;
    //关卡面板Fix的Unit内容
    //Fix面板专用
    private Dictionary<string, EnvUnitInfoData> _unitAssScene;
    //关卡面板Fix的RoadChain内容
    //Fix面板专用
    private Dictionary<string, List<string>> _roadAssChainScene;
    
    /// <summary>
    /// Main reads the play-panel road, unit and chain tables, and Ass reads the fix-panel ones; the
    /// unit path table is shared by both modes.
    /// </summary>
    private enum SectionEditorMode
    {
        Main = 0,//固定
        Ass = 1,//辅助
    }

    /// <summary>
    /// Each table is fetched only while its field is null, so one instance takes its references
    /// once; the logic class builds a new instance on every InitLevel and InitLevelCustom, so the
    /// tables are fetched again each time.
    /// </summary>
    private void InitData()
    {
        if (_levelIdScene == null)
        {
            _levelIdScene = EnvSectionResource.LevelIdScene;
        }
        if (_roadIdScene == null)
        {
            _roadIdScene = EnvSectionResource.RoadIdScene;
        }
        if (_unitInfoScene == null)
        {
            _unitInfoScene = EnvSectionResource.UnitInfoScene;
        }
        if (_unitPathScene == null)
        {
            _unitPathScene = EnvSectionResource.UnitPathScene;
        }
        if (_roadChainScene == null)
        {
            _roadChainScene = EnvSectionResource.RoadChainScene;
        }
        if (_levelFixScene == null)
        {
            _levelFixScene = EnvSectionResource.LevelFixScene;
        }
        if (_roadAssScene == null)
        {
            _roadAssScene = EnvSectionResource.RoadAssScene;
        }
        if (_unitAssScene == null)
        {
            _unitAssScene = EnvSectionResource.UnitAssScene;
        }
        if (_roadAssChainScene == null)
        {
            _roadAssChainScene = EnvSectionResource.RoadAssChainScene;
        }
    }

    /// <summary>
    /// 关卡相关数据.
    /// 固定面板(不区分章节可修改)
    /// </summary>
    public void InitLevel(int level, int baseData)
    {
        InitData();
        
        // A baseData of 0 means a random pick; any other value is used directly as a key into the
        // fix level table and must exist there, or the lookups below throw.
        if (baseData == 0)
        {
            int min = (100 + level) * 100;
            int max = (100 + level) * 100 + 30;
            // Unity's int Random.Range excludes its max, hence max + 1. For level 3: min = (100 +
            // 3) * 100 = 10300 and max = 10330, so any id from 10300 to 10330 inclusive can be
            // drawn.
            int levelId = Random.Range(min, max + 1);
            // An id that is not in the table falls back to the first id of the block, which then
            // has to exist, or GetLevelIDMode throws KeyNotFoundException.
            if (!_levelIdScene.ContainsKey(levelId.ToString()))
            {
                levelId = min;
            }
            // The mode comes from the drawn entry, whose Grammar names the roads of that mode.
            GetLevelIDMode(_levelIdScene, levelId);
            // A Grammar of "a|b|c" gives three road keys. Every curLevelList passed to the getters
            // below is an index into this list, so it must stay below GetLevelSceneCount().
            _levelScene = new List<string>(_levelIdScene[levelId.ToString()].Grammar.Split('|'));
        }
        else
        {
            GetLevelIDMode(_levelFixScene, baseData);
            
            _levelScene = new List<string>(_levelFixScene[baseData.ToString()].Grammar.Split('|'));
        }
    }

    private void GetLevelIDMode(Dictionary<string, EnvLevelIDData> levelDic, int level)
    {
        // Only a BelongMode equal to "0" selects Main; any other string, including an empty one,
        // selects Ass.
        if (levelDic[level.ToString()].BelongMode.Equals(0.ToString()))
        {
            _mode = SectionEditorMode.Main;
        }
        else
        {
            _mode = SectionEditorMode.Ass;
        }
    }

    //获取道路模版
    public int GetRoadMode(int curLevelList)
    {
        // The road's Mode string is parsed with int.Parse, so a non-numeric value throws.
        // UpLevelList advances to the next level on 0 and runs the road's chain on 1.
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return int.Parse(_roadIdScene[_levelScene[curLevelList]].Mode);
            }
            case SectionEditorMode.Ass:
            {
                return int.Parse(_roadAssScene[_levelScene[curLevelList]].Mode);
            }
            // The default branch repeats Main; GetLevelIDMode only ever assigns Main or Ass.
            default:
            {
                return int.Parse(_roadIdScene[_levelScene[curLevelList]].Mode);
            }
        }
    }

    //获取道具路径
    public string GetUnitPathScene_Path(string CID)
    {
        // CID is looked up in the path table shared by both modes, and a CID missing from it
        // throws.
        return _unitPathScene[CID].Path;
    }

    //获取对象信息数据
    public EnvUnitInfoData GetUnitInfoData(int curLevelList, int curRoadIDList)
    {
        // Three lookups: the level position gives a road key, that road's pDList() at
        // curRoadIDList gives a unit key, and the unit key gives the unit info.
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _unitInfoScene[_roadIdScene[_levelScene[curLevelList]].pDList()[curRoadIDList]];
            }
            case SectionEditorMode.Ass:
            {
                return _unitAssScene[_roadAssScene[_levelScene[curLevelList]].pDList()[curRoadIDList]];
            }
            default:
            {
                return _unitInfoScene[_roadIdScene[_levelScene[curLevelList]].pDList()[curRoadIDList]];
            }
        }
    }

    //获取对象信息数据
    public EnvUnitInfoData GetUnitInfoDataWithBase(string infoBaseData)
    {
        // infoBaseData is used directly as a unit key, without going through the level sequence.
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _unitInfoScene[infoBaseData];
            }
            case SectionEditorMode.Ass:
            {
                return _unitAssScene[infoBaseData];
            }
            default:
            {
                return _unitInfoScene[infoBaseData];
            }
        }
    }

    //获取对应关卡长度
    public int GetLevelSceneCount()
    {
        // Counts the road keys split from the chosen Grammar; UpLevelList uses this count to
        // decide when to wrap.
        return _levelScene.Count;
    }

    /// <summary>
    /// Length of the road's pDList() for the current level; UpRoadIDList wraps curRoadIdList to 0
    /// when it reaches the last element.
    /// </summary>
    public int GetRoadIdListCount(int curLevelList)
    {
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _roadIdScene[_levelScene[curLevelList]].pDList().Count;
            }
            case SectionEditorMode.Ass:
            {
                return _roadAssScene[_levelScene[curLevelList]].pDList().Count;
            }
            default:
            {
                return _roadIdScene[_levelScene[curLevelList]].pDList().Count;
            }
        }
    }

    //获取道路循环
    public int GetChainRoadCount(int curLevelList)
    {
        // Number of chain entries stored for the road key at curLevelList; UpRoadIDList uses it to
        // wrap the cycle index.
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _roadChainScene[_levelScene[curLevelList]].Count;
                
            }
            case SectionEditorMode.Ass:
            {
                return _roadAssChainScene[_levelScene[curLevelList]].Count;
            }
            default:
            {
                return _roadChainScene[_levelScene[curLevelList]].Count;
            }
        }
    }

    /// <summary>
    /// RoadIDSceneDList is a '|' separated list of unit keys. For example, "u1|u2" with
    /// curRoadIDList 1 picks "u2", and an index past the end throws.
    /// </summary>
    public EnvUnitInfoData GetChainUnitInfoData(string RoadIDSceneDList, int curRoadIDList)
    {
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _unitInfoScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
            }
            case SectionEditorMode.Ass:
            {
                return _unitAssScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
            }
            default:
            {
                return _unitInfoScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
            }
        }
    }

    //获取循环道路数据
    public string GetChainRoad(int curLevelList, ref int chain)
    {
        // chain picks an entry from the road's chain list. That entry is itself a road key, and
        // its DList string is returned so GetChainUnitInfoData can split it later.
        switch (_mode)
        {
            case SectionEditorMode.Main:
            {
                return _roadIdScene[_roadChainScene[_levelScene[curLevelList]][chain]].DList;
            }
            case SectionEditorMode.Ass:
            {
                return _roadAssScene[_roadAssChainScene[_levelScene[curLevelList]][chain]].DList;
            }
            default:
            {
                return _roadIdScene[_roadChainScene[_levelScene[curLevelList]][chain]].DList;
            }
        }
    }
}

public class EnvSectionGlobalData
{
    public const string Parent = "Parent";
    
    #region EditorUI编辑器父类名
    private const string LevelIdName = "LevelID";
    public const string RoadIdName = "RoadID";//RoadID作为prefab路径
    public const string UnitInfoName = "UnitInfo";
    #endregion

    #region 重新封装父类名
    
    public const string LevelIdParent = "LevelIDParent";
    public const string RoadIdParent = "RoadIDParent";
    public const string UnitInfoParent = "UnitInfoParent";
    
    #endregion

    #region 基础
    public const string PrefabPropItem = "PropItem";
    public const string PrefabRoadItem = "RoadItem";
    /// <summary>
    /// Child path looked up on every spawned road; its world position and rotation become the start
    /// of the next road and its props.
    /// </summary>
    public const string RoadEndPoint = "Point/EndPoint";
    /// <summary>
    /// Ids are compared as numbers against this value. Ids below 1999 build road and ids above it
    /// build props.
    /// </summary>
    public static string RoadMaxId = 1999.ToString();
    public static string PropMaxId = 2999.ToString();
    
    /// <summary>
    /// Parsed as an int by RoadLogic_CustomBranchRoad, which ignores any baseData below 20000.
    /// </summary>
    public static string RoadFixId = "20000";
    public const int LowerUp = 30;
    public const int FixLowerUp = 50;
    #endregion

    #region 地面管理
    
    //偏移
    public static Vector3 GroundCheckOffset = Vector3.zero;
    //距离
    public const int GroundCheckDistance = 400;
    #endregion

    #region 对象管理
    //显示距离
    public const int ObjShowDistance = 16;

    //限制显示上限
    public const float ObjShowTime = 0.1f;

    //一次处理对象数量
    public const float ObjViewTime = 0.1f;

    //检测时间
    public const float ObjCheckTime = 0.3f;
    #endregion

    #region 道路管理
    //最大道路数量
    public const int MaxRoadCount = 5;
    //初始化道路数量
    public const int InitRoadCount = 3;
    /// <summary>
    /// 不显示时间
    /// </summary>
    public const float MaxSpaceTime = 0.1f;
    public const float MaxRealWorldTime = 0.1f;
    /// <summary>
    /// Gives the three section offsets below a y of 0, 1000 and 2000.
    /// </summary>
    private const int SpaceOffStep = 1000;

    //每一个阶段偏移位置
    public static List<Vector3> SectionOffsetPosition = new List<Vector3>()
    {
        new Vector3(0, SpaceOffStep * 0, 0),
        new Vector3(0, SpaceOffStep * 1, 0), 
        new Vector3(0, SpaceOffStep * 2, 0)
    };
    #endregion

    #region 加载场景
    public const string PropPlatformTag = "Prop_Platform";
    public const string PropAccelerateTag = "Prop_Accelerate";
    public const string PlayerPropCenterTag = "Player_PropCenter";
    public const string PlayerObstacleCenterTag = "Player_ObstacleCenter";
    public const string PlayerDeathCenterTag = "Player_DeathCenter";
    public const string AiPropCenterTag = "Ai_PropCenter";
    /// <summary>
    /// Colliders with this tag near a branch set where the roads after the branch begin.
    /// </summary>
    public const string BranchPointTag = "BranchPoint";
    public const string LinkBFailureTag = "LinkBFailure";

    public const int CharacterLayer = 8;//光环图片和角色
    public const int GroundLayer = 10;
    /// <summary>
    /// Shifted into the layer mask 1 &lt;&lt; 11 = 2048 for the branch point search.
    /// </summary>
    public const int PropLayer = 11;
    public const int ObstacleLayer = 12;
    public const int PropDisappearLayer = 13;
    public const int DeathLayer = 14;
    public const int AiLayer = 15;
    public const int WaterSurfaceLayer = 16;
    public const int PhysicsProp = 17;
    public const int PropAdvancedLayer = 20;
    public const int PathLayer = 26;
    public const int SenseLayer = 27;
    #endregion

    #region 道具表现
    /// <summary>
    /// 磁铁技能
    /// </summary>
    public const int MagentSkill = 1;
    /// <summary>
    /// 缩放技能
    /// </summary>
    public const int ScaleSkill = 3;
    /// <summary>
    /// 潜行技能
    /// </summary>
    public const int StealthSkill = 6;
    /// <summary>
    /// 护盾技能
    /// </summary>
    public const int ShieldSkill = 7;
    /// <summary>
    /// 暂停技能
    /// </summary>
    public const int StopSkill = 8;
    /// <summary>
    /// 双倍技能
    /// </summary>
    public const int DoubleSkill = 9;

    /// <summary>
    /// 金钱单位(金币)
    /// 现在变成部分在具体对象显示
    /// </summary>
    public const int GoldCoinUnit = 1;

    public const string LinkId = "9000";
    public const string PointId = "9001";
    public const int CoinPackageValue = 10;
    /// <summary>
    /// 钻石单位(快乐石)
    /// 现在变成部分在具体对象显示
    /// </summary>
    public const int DiamondUnit = 1;
    public const int DiamondPackageValue = 5;

    public const float PointTimeOff = 0.03f;
    /// <summary>
    /// Radius of the OverlapSphere used to find a branch point, in world units.
    /// </summary>
    public const float BranchDistance = 400f;
    public const float SpeedMul = 1.5f;
    public static Color PointColor = new Color(1, 1, 1, 1);
    public static float PointScale = 0.4f;
    public static int PointCount = 12;
    public static float LineDetectionDistance = 50f;

    #endregion
}

public class EnvStatisticsInfo
{
    public string ID;
    public List<EnvStatisticsData> Data;

    /// <summary>
    /// Data starts as an empty list, so entries can be added without a null check.
    /// </summary>
    public EnvStatisticsInfo()
    {
        Data = new List<EnvStatisticsData>();
    }
}

public class EnvStatisticsData
{
    /// <summary>
    /// Both fields are strings, as read; any arithmetic on them needs parsing first.
    /// </summary>
    public string Index;
    public string Count;
}
