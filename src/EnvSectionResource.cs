/*
 * Holds the environment's configuration tables as lazily loaded static caches. Each public
 * property loads its table through EnvSectionData on first access and returns the cached object
 * afterwards. InitResource picks the first-run or normal section lists and loads every table at
 * once. It then pre-creates inactive pooled roads and props through EnvSpawnDic from the section
 * lists and unit paths.
 */
using System.Collections.Generic;

public class EnvSectionResource
{
    /// <summary>
    /// Each cache stays null until its loader runs; if a loader gets null back, it tries again on
    /// the next access.
    /// </summary>
    private static Dictionary<string, EnvLevelIDData> _levelIdScene = null;
    private static Dictionary<string, EnvRoadIDData> _roadIdScene = null;
    private static Dictionary<string, EnvUnitInfoData> _unitInfoScene = null;
    private static Dictionary<string, EnvUnitPathData> _unitPathScene = null;
    private static Dictionary<string, List<string>> _roadChainScene = null;
    private static Dictionary<string, EnvLevelIDData> _levelFixScene = null;
    private static Dictionary<string, EnvRoadIDData> _roadAssScene = null;
    private static Dictionary<string, EnvUnitInfoData> _unitAssScene = null;
    private static Dictionary<string, List<string>> _roadAssChainScene = null;
    private static List<SectionInfoData> _sectionRoadLoad = null;
    private static List<SectionInfoData> _sectionPropLoad = null;
    /// <summary>
    /// Empty until InitResource runs; while a path is empty, its section-list loader skips loading
    /// and the matching property returns null.
    /// </summary>
    private static string _roadSectionPath = string.Empty;
    private static string _propSectionPath = string.Empty;

    public static Dictionary<string, EnvLevelIDData> LevelIdScene
    {
        get
        {
            LoadLevelIdScene();
            return _levelIdScene;
        }
    }

    public static Dictionary<string, EnvRoadIDData> RoadIdScene
    {
        get
        {
            LoadRoadIdScene();
            return _roadIdScene;
        }
    }

    public static Dictionary<string, EnvUnitInfoData> UnitInfoScene
    {
        get
        {
            LoadUnitInfoScene();
            return _unitInfoScene;
        }
    }

    public static Dictionary<string, EnvUnitPathData> UnitPathScene
    {
        get
        {
            LoadUnitPathScene();
            return _unitPathScene;
        }
    }

    public static Dictionary<string, List<string>> RoadChainScene
    {
        get
        {
            LoadRoadChainScene();
            return _roadChainScene;
        }
    }

    public static Dictionary<string, EnvLevelIDData> LevelFixScene
    {
        get
        {
            LoadLevelFixScene();
            return _levelFixScene;
        }
    }

    public static Dictionary<string, EnvRoadIDData> RoadAssScene
    {
        get
        {
            LoadRoadAssScene();
            return _roadAssScene;
        }
    }

    public static Dictionary<string, EnvUnitInfoData> UnitAssScene
    {
        get
        {
            LoadUnitAssScene();
            return _unitAssScene;
        }
    }

    public static Dictionary<string, List<string>> RoadAssChainScene
    {
        get
        {
            LoadRoadAssChainScene();
            return _roadAssChainScene;
        }
    }

    public static List<SectionInfoData> SectionRoadLoad
    {
        get
        {
            LoadSectionRoad();
            return _sectionRoadLoad;
        }
    }

    public static List<SectionInfoData> SectionPropLoad
    {
        get
        {
            LoadSectionProp();
            return _sectionPropLoad;
        }
    }

    /// <summary>
    /// Must run before SectionRoadLoad or SectionPropLoad return data. The section lists load only
    /// once, so a later call with the other flag keeps the lists that were loaded first.
    /// </summary>
    public static void InitResource(bool firstFlag)
    {
        if (firstFlag)
        {
            _roadSectionPath = "SectionRoadFirst";
            _propSectionPath = "SectionPropFirst";
        }
        else
        {
            _roadSectionPath = "SectionRoadNormal";
            _propSectionPath = "SectionPropNormal";
        }
        ResourceData();
        ResourceDic();
    }

    /// <summary>
    /// Load order is free, because the chain loaders reach their road tables through the
    /// properties, which load those tables first if needed.
    /// </summary>
    private static void ResourceData()
    {
        LoadLevelIdScene();
        LoadRoadIdScene();
        LoadUnitInfoScene();
        LoadUnitPathScene();
        LoadRoadChainScene();
        LoadLevelFixScene();
        LoadRoadAssScene();
        LoadUnitAssScene();
        LoadRoadAssChainScene();
        LoadSectionRoad();
        LoadSectionProp();
    }

    /// <summary>
    /// Each loader below fills its cache only while it is null, so repeated calls cost one null
    /// check.
    /// </summary>
    private static void LoadLevelIdScene()
    {
        if (_levelIdScene == null)
        {
            _levelIdScene = EnvSectionData.LoadJson_LevelID("EnvLevelID");
        }
    }

    private static void LoadRoadIdScene()
    {
        if (_roadIdScene == null)
        {
            _roadIdScene = EnvSectionData.LoadJson_RoadID("EnvRoadID");
        }
    }

    private static void LoadUnitInfoScene()
    {
        if (_unitInfoScene == null)
        {
            _unitInfoScene = EnvSectionData.LoadJson_UnitInfo("EnvUnitInfo");
        }
    }

    private static void LoadUnitPathScene()
    {
        if (_unitPathScene == null)
        {
            _unitPathScene = EnvSectionData.LoadJson_UnitPath();
        }
    }

    /// <summary>
    /// Builds chains from RoadIdScene, so it pulls in the road-ID table when that table is not yet
    /// loaded.
    /// </summary>
    private static void LoadRoadChainScene()
    {
        if (_roadChainScene == null)
        {
            _roadChainScene = EnvSectionData.LoadJson_Chain(RoadIdScene);
        }
    }

    private static void LoadLevelFixScene()
    {
        if (_levelFixScene == null)
        {
            _levelFixScene = EnvSectionData.LoadJson_LevelID("EnvLevelFix");
        }
    }

    private static void LoadRoadAssScene()
    {
        if (_roadAssScene == null)
        {
            _roadAssScene = EnvSectionData.LoadJson_RoadID("EnvRoadAss");
        }
    }

    private static void LoadUnitAssScene()
    {
        if (_unitAssScene == null)
        {
            _unitAssScene = EnvSectionData.LoadJson_UnitInfo("EnvUnitAss");
        }
    }

    private static void LoadRoadAssChainScene()
    {
        if (_roadAssChainScene == null)
        {
            _roadAssChainScene = EnvSectionData.LoadJson_Chain(RoadAssScene);
        }
    }

    /// <summary>
    /// Loads only while a path is set and nothing is cached yet.
    /// </summary>
    private static void LoadSectionRoad()
    {
        if ((!_roadSectionPath.Equals(string.Empty)) && (_sectionRoadLoad == null))
        {
            _sectionRoadLoad = EnvSectionData.LoadJson_SectionInfo(_roadSectionPath);
        }
    }

    private static void LoadSectionProp()
    {
        if ((!_propSectionPath.Equals(string.Empty)) && (_sectionPropLoad == null))
        {
            _sectionPropLoad = EnvSectionData.LoadJson_SectionInfo(_propSectionPath);
        }
    }

    /// <summary>
    /// Pre-creates each listed unit Count times, inactive, in the pool. Example: an entry with
    /// Count "3" yields three inactive copies named after its Index. If an inactive copy with that
    /// name already exists, GetSpawn reuses it and creates none. A Count that int.Parse rejects
    /// throws, and an Index missing from the unit-path table throws KeyNotFoundException.
    /// </summary>
    private static void ResourceDic()
    {
        if (_unitPathScene == null)
        {
            _unitPathScene = EnvSectionData.LoadJson_UnitPath();
        }
        foreach (SectionInfoData data in _sectionRoadLoad)
        {
            EnvSpawnDic.Instance.SpawnRoad(data.Index, _unitPathScene[data.Index].Path, false, int.Parse(data.Count));
        }
        foreach (SectionInfoData data in _sectionPropLoad)
        {
            EnvSpawnDic.Instance.SpawnProp(data.Index, _unitPathScene[data.Index].Path, false, int.Parse(data.Count));
        }
    }
}
