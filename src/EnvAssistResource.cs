/*
 * Keeps static, lazily filled caches of environment configuration tables, each loaded by an
 * EnvAssistData JSON loader the first time its property is read, or all at once through
 * InitResource. Each public property calls a private Load method that fills its backing field only
 * while the field is null, so later reads share one instance. Two caches are built from other
 * tables rather than loaded. MaterialList turns each MaterialId entry's ScriptData into a Material
 * through ShaderMaterialResLoad. MotionCommandIdEx parses each MotionCommandId entry's command
 * string into typed extents. LightMapList separately caches its own entries by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Groups light map records under one name; the list is the stored form and the dictionary is only
/// a lookup built from it.
/// </summary>
public class LightMapList
{
    public string name;
    public List<LightMapData> lstLightMapData;
    /// <summary>
    /// Built once by GetLightMapData; entries added to or removed from lstLightMapData afterwards
    /// are not reflected here.
    /// </summary>
    private Dictionary<string, LightMapData> dicLightMapData;

    /// <summary>
    /// Creates the dictionary on first call from the deserialized lstLightMapData, keyed by name.
    /// </summary>
    public Dictionary<string, LightMapData> GetLightMapData()
    {
        // Only the first call builds the map, so every later caller gets the same dictionary
        // instance.
        if (dicLightMapData == null)
        {
            dicLightMapData = new Dictionary<string, LightMapData>();
            foreach (LightMapData data in lstLightMapData)
            {
                // The indexer is used rather than Add, so a repeated name does not throw; the
                // later entry in list order wins. For example, A with id 1 followed by A with id 2
                // leaves A mapped to id 2.
                dicLightMapData[data.name] = data;
            }
        }
        return dicLightMapData;
    }
}

/// <summary>
/// One named light map record; lightMapOffset is kept as raw text and is not parsed in this file.
/// </summary>
public class LightMapData
{
    public string name;
    public int lightMapID;
    public string lightMapOffset;
}

public class MotionCommandID
{
    public string ID;
    public MotionCommandIDData Data;

    /// <summary>
    /// Ensures Data is never null on a freshly created instance, so callers can set its fields
    /// directly.
    /// </summary>
    public MotionCommandID()
    {
        Data = new MotionCommandIDData();
    }
}

public class MotionCommandIDData
{
    /// <summary>
    /// Source text for LoadMotionCommandEx: entries are separated by '|', and each entry is
    /// expected to hold five ':'-separated fields.
    /// </summary>
    public string MotionCommands;
    public string AiControl;
    public string AiSuccess;
}

/// <summary>
/// One parsed motion command entry. A malformed entry yields AniName Idle, Time 1000, a zero
/// Direction, Speed 0 and CtlMode -1.
/// </summary>
public class MotionCommandIDDataExtent
{
    public string AniName;
    public float Time;
    public Vector3 Direction;
    public float Speed;
    public int CtlMode;
}

public class EnvAssistResource
{
    /// <summary>
    /// Every property below follows the same pattern: run the matching Load method, then return the
    /// cached field. A loader that returns null leaves the field null, so the next read calls the
    /// loader again.
    /// </summary>
    public static Dictionary<string, EnvEffectIDData> EffectId
    {
        get
        {
            LoadEffectID();
            return _effectId;
        }
    }

    public static Dictionary<string, EnvGeneratorIDData> GeneratorId
    {
        get
        {
            LoadGeneratorID();
            return _generatorId;
        }
    }

    public static Dictionary<string, EnvConditionTransferIDData> ConditionTransferId
    {
        get
        {
            LoadConditionTransferID();
            return _conditionTransferId;
        }
    }

    public static Dictionary<string, EnvConditionTransferLevelData> ConditionTransferLevel
    {
        get
        {
            LoadConditionTransferLevel();
            return _conditionTransferLevel;
        }
    }

    public static Dictionary<string, EnvCarIDData> CarId
    {
        get
        {
            LoadCarID();
            return _carId;
        }
    }

    public static Dictionary<string, EnvObstacleActivityDistanceIDData> ObstacleActivityDistanceId
    {
        get
        {
            LoadObstacleActivityDistanceID();
            return _obstacleActivityDistanceId;
        }
    }


    public static Dictionary<string, EnvGoldCoinIDData> GoldCoinId
    {
        get
        {
            LoadGoldCoinID();
            return _goldCoinId;
        }
    }

    public static Dictionary<string, EnvRebornGroupData> RebornGroup
    {
        get
        {
            LoadRebornGroup();
            return _rebornGroup;
        }
    }

    public static Dictionary<string, WayPointGroupData> WaypointGroup
    {
        get
        {
            LoadWaypointGroup();
            return _waypointGroup;
        }
    }

    public static Dictionary<string, EnvShaderDeformIDData> ShaderDeformId
    {
        get
        {
            LoadShaderDeformID();
            return _shaderDeformId;
        }
    }

    public static Dictionary<string, EnvShaderDeformGroupData> ShaderDeformGroup
    {
        get
        {
            LoadShaderDeformGroup();
            return _shaderDeformGroup;
        }
    }

    /// <summary>
    /// Private because only LoadMaterialList reads it, to turn its entries into materials.
    /// </summary>
    private static Dictionary<string, EnvMaterialIDData> MaterialId
    {
        get
        {
            LoadMaterialID();
            return _materialId;
        }
    }

    public static Dictionary<string, SkyBoxIDData> SkyBoxId
    {
        get
        {
            LoadSkyBoxID();
            return _skyBoxId;
        }
    }

    public static Dictionary<string, LoadTipData> LoadTip
    {
        get
        {
            LoadTipID();
            return _tipId;
        }
    }

    public static Dictionary<string, TaskIDData> TaskId
    {
        get
        {
            LoadTaskID();
            return _taskId;
        }
    }

    public static Dictionary<string, SkyColorGroupData> SkyColorGroup
    {
        get
        {
            LoadSkyColorGroup();
            return _skyColorGroup;
        }
    }

    public static Dictionary<string, SkyColorIDData> SkyColorId
    {
        get
        {
            LoadSkyColorId();
            return _skyColorId;
        }
    }

    public static Dictionary<string, RandomIDData> RandomId
    {
        get
        {
            LoadRandomID();
            return _randomId;
        }
    }

    public static Dictionary<string, LightMapList> LightMap
    {
        get
        {
            LoadLightMap();
            return _lightMap;
        }
    }

    /// <summary>
    /// Reading this also loads MaterialId first if that table has not been loaded yet.
    /// </summary>
    public static List<Material> MaterialList
    {
        get
        {
            LoadMaterialList();
            return _materialList;
        }
    }

    public static Dictionary<string, MotionCommandIDData> MotionCommandId
    {
        get
        {
            LoadMotionCommand();
            return _motionCommandId;
        }
    }

    /// <summary>
    /// Uses the same keys as MotionCommandId, with one parsed extent per '|'-separated entry of
    /// that key's MotionCommands string.
    /// </summary>
    public static Dictionary<string, List<MotionCommandIDDataExtent>> MotionCommandIdEx
    {
        get
        {
            LoadMotionCommandEx();
            return _motionCommandIdEx;
        }
    }

    /// <summary>
    /// Loads every cache up front so that no later property read pays the load cost. The order does
    /// not matter for correctness, because the two derived caches reach their sources through
    /// lazily loading properties. Calling it again reloads nothing that is already cached.
    /// </summary>
    public static void InitResource()
    {
        LoadEffectID();
        LoadGeneratorID();
        LoadConditionTransferID();
        LoadConditionTransferLevel();
        LoadCarID();
        LoadObstacleActivityDistanceID();
        LoadGoldCoinID();
        LoadRebornGroup();
        LoadWaypointGroup();
        LoadShaderDeformID();
        LoadShaderDeformGroup();
        LoadMaterialID();
        LoadSkyBoxID();
        LoadTipID();
        LoadTaskID();
        LoadSkyColorGroup();
        LoadSkyColorId();
        LoadRandomID();
        LoadLightMap();
        LoadMaterialList();
        LoadMotionCommand();
        LoadMotionCommandEx();
    }

    /// <summary>
    /// The Load methods from here through LoadLightMap share one pattern: call the table's JSON
    /// loader only while the field is still null.
    /// </summary>
    private static void LoadEffectID()
    {
        if (_effectId == null)
        {
            _effectId = EnvAssistData.LoadJson_EffectID();
        }
    }

    private static void LoadGeneratorID()
    {
        if (_generatorId == null)
        {
            _generatorId = EnvAssistData.LoadJson_GeneratorID();
        }
    }

    private static void LoadConditionTransferID()
    {
        if (_conditionTransferId == null)
        {
            _conditionTransferId = EnvAssistData.LoadJson_ConditionTransferID();
        }
    }

    private static void LoadConditionTransferLevel()
    {
        if (_conditionTransferLevel == null)
        {
            _conditionTransferLevel = EnvAssistData.LoadJson_ConditionTransferLevel();
        }
    }

    private static void LoadCarID()
    {
        if (_carId == null)
        {
            _carId = EnvAssistData.LoadJson_CarID();
        }
    }

    private static void LoadObstacleActivityDistanceID()
    {
        if (_obstacleActivityDistanceId == null)
        {
            _obstacleActivityDistanceId = EnvAssistData.LoadJson_ObstacleActivityDistanceID();
        }
    }


    private static void LoadGoldCoinID()
    {
        if (_goldCoinId == null)
        {
            _goldCoinId = EnvAssistData.LoadJson_GoldCoinID();
        }
    }

    private static void LoadRebornGroup()
    {
        if (_rebornGroup == null)
        {
            _rebornGroup = EnvAssistData.LoadJson_RebornGroup();
        }
    }

    private static void LoadWaypointGroup()
    {
        if (_waypointGroup == null)
        {
            _waypointGroup = EnvAssistData.LoadJson_WayPointGroup();
        }
    }

    private static void LoadShaderDeformID()
    {
        if (_shaderDeformId == null)
        {
            _shaderDeformId = EnvAssistData.LoadJson_ShaderDeformID();
        }
    }

    private static void LoadShaderDeformGroup()
    {
        if (_shaderDeformGroup == null)
        {
            _shaderDeformGroup = EnvAssistData.LoadJson_ShaderDeformGroup();
        }
    }

    private static void LoadMaterialID()
    {
        if (_materialId == null)
        {
            _materialId = EnvAssistData.LoadJson_MaterialID();
        }
    }

    private static void LoadSkyBoxID()
    {
        if (_skyBoxId == null)
        {
            _skyBoxId = EnvAssistData.LoadJson_SkyBoxID();
        }
    }

    private static void LoadTipID()
    {
        if (_tipId == null)
        {
            _tipId = EnvAssistData.LoadJson_LoadTipID();
        }
    }

    private static void LoadTaskID()
    {
        if (_taskId == null)
        {
            _taskId = EnvAssistData.LoadJson_TaskID();
        }
    }

    private static void LoadSkyColorGroup()
    {
        if (_skyColorGroup == null)
        {
            _skyColorGroup = EnvAssistData.LoadJson_SkyColorGroup();
        }
    }

    private static void LoadSkyColorId()
    {
        if (_skyColorId == null)
        {
            _skyColorId = EnvAssistData.LoadJson_SkyColorID();
        }
    }

    private static void LoadRandomID()
    {
        if (_randomId == null)
        {
            _randomId = EnvAssistData.LoadJson_RandomID();
        }
    }

    private static void LoadLightMap()
    {
        if (_lightMap == null)
        {
            _lightMap = EnvAssistData.LoadJson_LightMap();
        }
    }

    private static void LoadMaterialList()
    {
        if (_materialList == null)
        {
            _materialList = new List<Material>();
            // Going through the MaterialId property rather than _materialId makes sure the
            // material table is loaded before it is enumerated.
            foreach (var item in MaterialId)
            {
                var m = ShaderMaterialResLoad.GetMaterial(item.Value.ScriptData);
                // Entries whose material cannot be resolved are skipped, so the list can be
                // shorter than MaterialId and its positions need not line up with MaterialId's
                // entries.
                if (m != null)
                {
                    _materialList.Add(m);
                }
            }
        }
    }

    private static void LoadMotionCommand()
    {
        if (_motionCommandId == null)
        {
            _motionCommandId = EnvAssistData.LoadJson_MotionCommandID();
        }
    }

    private static void LoadMotionCommandEx()
    {
        if (_motionCommandIdEx == null)
        {
            _motionCommandIdEx = new Dictionary<string, List<MotionCommandIDDataExtent>>();
            // Reads through the MotionCommandId property so the raw table is loaded before it is
            // parsed.
            foreach (var item in MotionCommandId)
            {
                List<MotionCommandIDDataExtent> list = new List<MotionCommandIDDataExtent>();
                // An empty command string still splits into one empty entry, which becomes a
                // single Idle fallback.
                string[] entries = item.Value.MotionCommands.Split('|');
                foreach (var entry in entries)
                {
                    // Each entry, valid or not, adds exactly one extent, so positions in the list
                    // match entry positions in the source string.
                    MotionCommandIDDataExtent t = new MotionCommandIDDataExtent();
                    string[] fields = entry.Split(':');
                    // The expected layout is AniName:Time:[x,y,z]:Speed:CtlMode. Any other field
                    // count falls back to Idle; for example, Run:1:[0,0,1]:2 has only four fields.
                    if (fields.Length == 5)
                    {
                        string directionText = fields[2];
                        // A direction shorter than four characters, such as [] or an empty field,
                        // cannot hold three components and falls back to Idle.
                        if (directionText.Length > 3)
                        {
                            // [x, x, x]
                            directionText = directionText.Substring(0, directionText.Length - 1);
                            // x, x, x
                            directionText = directionText.Substring(1, directionText.Length - 1);
                            // Trimming removes only the outer brackets, so [0, 1, 0] becomes "0,
                            // 1, 0" and splits into "0", " 1" and " 0"; default float parsing
                            // accepts the leading spaces.
                            string[] axes = directionText.Split(',');
                            if (axes.Length == 3)
                            {
                                // A direction whose three components are all under 0.1 in
                                // magnitude snaps to zero, so [0.05, -0.02, 0.08] gives
                                // Vector3.zero. [0.05, 0.5, 0] is kept exactly as parsed,
                                // including its small x.
                                if (Mathf.Abs(float.Parse(axes[0], CultureInfo.InvariantCulture)) < 0.1f && Mathf.Abs(float.Parse(axes[1], CultureInfo.InvariantCulture)) < 0.1f && Mathf.Abs(float.Parse(axes[2], CultureInfo.InvariantCulture)) < 0.1f)
                                {
                                    t.Direction = Vector3.zero;
                                }
                                else
                                {
                                    t.Direction = new Vector3(float.Parse(axes[0], CultureInfo.InvariantCulture), float.Parse(axes[1], CultureInfo.InvariantCulture), float.Parse(axes[2], CultureInfo.InvariantCulture));
                                }
                                // The name and numbers are assigned only in this branch; every
                                // other path sets all five fields to the fallback values.
                                t.AniName = fields[0];
                                // float.Parse and int.Parse throw on malformed numbers, so a bad
                                // number aborts the whole build instead of falling back to Idle.
                                t.Time = float.Parse(fields[1], CultureInfo.InvariantCulture);
                                t.Speed = float.Parse(fields[3], CultureInfo.InvariantCulture);
                                t.CtlMode = int.Parse(fields[4]);
                            }
                            else
                            {
                                // Reached when the brackets held other than three components, for
                                // example [1,2] or [1,2,3,4].
                                t.AniName = "Idle";
                                t.Time = 1000.0f;
                                t.Direction = Vector3.zero;
                                t.Speed = 0.0f;
                                t.CtlMode = -1;
                            }
                        }                       
                        else
                        {
                            t.AniName = "Idle";
                            t.Time = 1000.0f;
                            t.Direction = Vector3.zero;
                            t.Speed = 0.0f;
                            t.CtlMode = -1;
                        }
                    }
                    else
                    {
                        t.AniName = "Idle";
                        t.Time = 1000.0f;
                        t.Direction = Vector3.zero;
                        t.Speed = 0.0f;
                        t.CtlMode = -1;
                    }
                    list.Add(t);
                }
                // Add cannot meet a duplicate here, because the keys come from another dictionary.
                _motionCommandIdEx.Add(item.Key, list);
            }
        }
    }

    /// <summary>
    /// Null means not loaded yet; each field is set only by its own Load method.
    /// </summary>
    private static Dictionary<string, EnvEffectIDData> _effectId = null;
    private static Dictionary<string, EnvGeneratorIDData> _generatorId = null;
    private static Dictionary<string, EnvConditionTransferIDData> _conditionTransferId = null;
    private static Dictionary<string, EnvConditionTransferLevelData> _conditionTransferLevel = null;
    private static Dictionary<string, EnvCarIDData> _carId = null;
    private static Dictionary<string, EnvObstacleActivityDistanceIDData> _obstacleActivityDistanceId = null;
    private static Dictionary<string, EnvGoldCoinIDData> _goldCoinId = null;
    private static Dictionary<string, EnvRebornGroupData> _rebornGroup = null;
    private static Dictionary<string, WayPointGroupData> _waypointGroup = null;
    private static Dictionary<string, EnvShaderDeformIDData> _shaderDeformId = null;
    private static Dictionary<string, EnvShaderDeformGroupData> _shaderDeformGroup = null;
    private static Dictionary<string, EnvMaterialIDData> _materialId = null;
    private static Dictionary<string, SkyBoxIDData> _skyBoxId = null;
    private static Dictionary<string, LoadTipData> _tipId = null;
    private static Dictionary<string, TaskIDData> _taskId = null;
    private static Dictionary<string, SkyColorGroupData> _skyColorGroup = null;
    private static Dictionary<string, SkyColorIDData> _skyColorId = null;
    private static Dictionary<string, RandomIDData> _randomId = null;
    private static Dictionary<string, LightMapList> _lightMap = null;
    private static Dictionary<string, MotionCommandIDData> _motionCommandId = null;
    private static Dictionary<string, List<MotionCommandIDDataExtent>> _motionCommandIdEx = null;
    private static List<Material> _materialList = null;
}
