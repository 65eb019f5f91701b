/*
 * Turns two JSON data sets, world roles and world assists, into dictionaries keyed by each row's
 * ID. Each loader reads its data set by name through PackJson.LoadJsonBase and returns null when
 * nothing loads. Otherwise it walks the row list held in element 0 of the root. Each row is first
 * built as a WorldRoleObj or WorldAssistObj wrapper, and only its Data part is stored.
 * EnvWorldAssistResource calls these loaders and keeps the results.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvWorldAssistData
{
    /*数据文件路径*/
    private const string WorldRoleObjPath = "EnvWorldRoleObj";
    /// <summary>
    /// Data set names passed to LoadDataPath, one for each loader.
    /// </summary>
    private const string WorldAssistObjPath = "EnvWorldAssistObj";

    #region LoadNamespace
    /*角色实例*/
    public static Dictionary<string, WorldRoleObjData> LoadJson_WorldRoleObj()
    {
        JsonData jsonData = PackJson.LoadJsonBase.LoadDataPath(WorldRoleObjPath);

        // A missing data set gives null rather than an empty dictionary, so callers must handle
        // null.
        if (jsonData == null)
        {
            return null;
        }

        Dictionary<string, WorldRoleObjData> newWorldRoleObjData = new Dictionary<string, WorldRoleObjData>();
        // Rows come from the root's first element, and each has an ID string and a Data object.
        // For example, if element 0 holds two rows, the result has two entries.
        for (int i = 0; i < jsonData[0].Count; i++)
        {
            WorldRoleObj newWorldRoleObj = new WorldRoleObj();
            // The ID and Path values are turned into text with ToString, whatever their JSON type.
            newWorldRoleObj.ID = jsonData[0][i]["ID"].ToString();
            JsonData rowData = jsonData[0][i]["Data"];
            newWorldRoleObj.Data.Path = rowData["Path"].ToString();
            // Dictionary.Add throws on a repeated key, so every ID in the data must be unique.
            newWorldRoleObjData.Add(newWorldRoleObj.ID, newWorldRoleObj.Data);
        }

        return newWorldRoleObjData;
    }

    /*辅助实例*/
    public static Dictionary<string, WorldAssistObjData> LoadJson_WorldAssistObj()
    {
        JsonData jsonData = PackJson.LoadJsonBase.LoadDataPath(WorldAssistObjPath);

        if (jsonData == null)
        {
            return null;
        }

        Dictionary<string, WorldAssistObjData> newWorldAssistObjData = new Dictionary<string, WorldAssistObjData>();
        for (int i = 0; i < jsonData[0].Count; i++)
        {
            WorldAssistObj newWorldAssistObj = new WorldAssistObj();
            newWorldAssistObj.ID = jsonData[0][i]["ID"].ToString();
            JsonData rowData = jsonData[0][i]["Data"];
            newWorldAssistObj.Data.Path = rowData["Path"].ToString();
            // Assist rows need an EID field inside Data as well as Path.
            newWorldAssistObj.Data.EID = rowData["EID"].ToString();
            newWorldAssistObjData.Add(newWorldAssistObj.ID, newWorldAssistObj.Data);
        }

        return newWorldAssistObjData;
    }

    #endregion
}

public class WorldRoleObj
{
    public string ID;
    public WorldRoleObjData Data;

    public WorldRoleObj()
    {
        Data = new WorldRoleObjData();
    }
}

public class WorldRoleObjData
{
    public string Path;
}

public class WorldAssistObj
{
    public string ID;

    public WorldAssistObjData Data;

    public WorldAssistObj()
    {
        Data = new WorldAssistObjData();
    }
}

public class WorldAssistObjData
{
    public string Path;                 /*图片路径*/
    public string EID;	                /*英文缩写*/
}
