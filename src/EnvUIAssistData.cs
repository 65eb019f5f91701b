/*
 * Turns six JSON tables from LoadJsonBase.LoadDataPath into dictionaries keyed by each record's
 * ID. Every loader reads the first element of the root as a list of records shaped {"ID", "Data":
 * {...}}. For each record it fills a fresh wrapper whose constructor has already created its Data
 * object, copies the fields as strings and stores Data under the ID. A null result from
 * LoadDataPath makes the loader return null rather than an empty dictionary. The classes at the
 * end are those wrappers and their Data payloads.
 */
using PackJson;
using System.Collections.Generic;

public class EnvUIAssistData
{
    /// <summary>
    /// Table names handed to LoadJsonBase.LoadDataPath; each of these constants is used by exactly
    /// one loader.
    /// </summary>
    private const string UIResLoadPath = "EnvUIResLoad";
    private const string UILevelSectionPath = "EnvUILevelSection";
    private const string UIRoleIDPath = "EnvUIRoleID";
    private const string UIAssistRoleIDPath = "EnvUIAssistRoleID";

    private const string UIRoleObjPath = "EnvUIRoleObj";
    private const string UIAssistRoleObjPath = "EnvUIAssistRoleObj";

    public static Dictionary<string, UIResLoadData> LoadJson_UIResLoad()
    {
        var _json_UIResLoad = LoadJsonBase.LoadDataPath(UIResLoadPath);
        // Null is passed straight through, so callers must tell "not loaded" apart from an empty
        // table.
        if (_json_UIResLoad == null)
        {
            return null;
        }
        Dictionary<string, UIResLoadData> dicData = new Dictionary<string, UIResLoadData>();
        // Only element 0 of the root is read. For a root like [[{"ID":"1","Data":{"Path":"a/b"}}]]
        // the loop runs once and yields {"1" → Path "a/b"}; any further root elements are ignored.
        for (int i = 0; i < _json_UIResLoad[0].Count; i++)
        {
            UIResLoad uiLoad = new UIResLoad();
            // IDs and payload fields go through ToString, so every value is stored as a string
            // whatever its JSON type.
            uiLoad.ID = _json_UIResLoad[0][i]["ID"].ToString();
            JsonData jsonData = _json_UIResLoad[0][i]["Data"];
            uiLoad.Data.Path = jsonData["Path"].ToString();

            // Dictionary.Add throws ArgumentException on a repeated ID, which aborts the whole
            // table.
            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }

    public static Dictionary<string, UILevelSectionData> LoadJson_UILevelSection()
    {
        var _json_UILevelSection = LoadJsonBase.LoadDataPath(UILevelSectionPath);
        if (_json_UILevelSection == null)
        {
            return null;
        }
        Dictionary<string, UILevelSectionData> dicData = new Dictionary<string, UILevelSectionData>();
        for (int i = 0; i < _json_UILevelSection[0].Count; i++)
        {
            UILevelSection uiLoad = new UILevelSection();
            uiLoad.ID = _json_UILevelSection[0][i]["ID"].ToString();
            JsonData jsonData = _json_UILevelSection[0][i]["Data"];
            // Section is kept as text; any numeric use needs parsing by the caller.
            uiLoad.Data.Section = jsonData["Section"].ToString();

            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }

    public static Dictionary<string, UIRoleIDData> LoadJson_UIRoleID()
    {
        var _json_UIRoleID = LoadJsonBase.LoadDataPath(UIRoleIDPath);
        if (_json_UIRoleID == null)
        {
            return null;
        }
        Dictionary<string, UIRoleIDData> dicData = new Dictionary<string, UIRoleIDData>();
        for (int i = 0; i < _json_UIRoleID[0].Count; i++)
        {
            UIRoleID uiLoad = new UIRoleID();
            uiLoad.ID = _json_UIRoleID[0][i]["ID"].ToString();
            JsonData jsonData = _json_UIRoleID[0][i]["Data"];
            uiLoad.Data.Path = jsonData["Path"].ToString();
            // Price is stored as text, not as a number.
            uiLoad.Data.Price = jsonData["Price"].ToString();

            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }

    public static Dictionary<string, UIAssistRoleIDData> LoadJson_UIAssistRoleID()
    {
        var _json_UIAssistRoleID = LoadJsonBase.LoadDataPath(UIAssistRoleIDPath);
        if (_json_UIAssistRoleID == null)
        {
            return null;
        }
        Dictionary<string, UIAssistRoleIDData> dicData = new Dictionary<string, UIAssistRoleIDData>();
        for (int i = 0; i < _json_UIAssistRoleID[0].Count; i++)
        {
            UIAssistRoleID uiLoad = new UIAssistRoleID();
            uiLoad.ID = _json_UIAssistRoleID[0][i]["ID"].ToString();
            JsonData jsonData = _json_UIAssistRoleID[0][i]["Data"];
            // Same record shape as UIRoleID, read from its own table.
            uiLoad.Data.Path = jsonData["Path"].ToString();
            uiLoad.Data.Price = jsonData["Price"].ToString();

            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }

    public static Dictionary<string, UIRoleObjData> LoadJson_UIRoleObj()
    {
        var _json_UIRoleObj = LoadJsonBase.LoadDataPath(UIRoleObjPath);
        if (_json_UIRoleObj == null)
        {
            return null;
        }
        Dictionary<string, UIRoleObjData> dicData = new Dictionary<string, UIRoleObjData>();
        for (int i = 0; i < _json_UIRoleObj[0].Count; i++)
        {
            UIRoleObj uiLoad = new UIRoleObj();
            uiLoad.ID = _json_UIRoleObj[0][i]["ID"].ToString();
            JsonData jsonData = _json_UIRoleObj[0][i]["Data"];
            // Role objects and assist role objects carry only a Path.
            uiLoad.Data.Path = jsonData["Path"].ToString();

            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }

    public static Dictionary<string, UIAssistRoleObjData> LoadJson_UIAssistRoleObj()
    {
        var _json_UIAssistRoleObj = LoadJsonBase.LoadDataPath(UIAssistRoleObjPath);
        if (_json_UIAssistRoleObj == null)
        {
            return null;
        }
        Dictionary<string, UIAssistRoleObjData> dicData = new Dictionary<string, UIAssistRoleObjData>();
        for (int i = 0; i < _json_UIAssistRoleObj[0].Count; i++)
        {
            UIAssistRoleObj uiLoad = new UIAssistRoleObj();
            uiLoad.ID = _json_UIAssistRoleObj[0][i]["ID"].ToString();
            JsonData jsonData = _json_UIAssistRoleObj[0][i]["Data"];
            uiLoad.Data.Path = jsonData["Path"].ToString();

            dicData.Add(uiLoad.ID, uiLoad.Data);
        }

        return dicData;
    }


}
/// <summary>
/// Pairs a record ID with its payload; only Data goes into the returned dictionary.
/// </summary>
public class UIResLoad
{
    public string ID;
    public UIResLoadData Data;

    /// <summary>
    /// Data is created here so the loader can assign its fields without a null check.
    /// </summary>
    public UIResLoad()
    {
        Data = new UIResLoadData();
    }
}

/// <summary>
/// EnvUISection passes Path to EnvGameResLoadResource.GetResource during startup preloading.
/// </summary>
public class UIResLoadData
{
    public string Path;
}

//关卡控制
public class UILevelSection
{
    public string ID;
    public UILevelSectionData Data;
    public UILevelSection()
    {
        Data = new UILevelSectionData();
    }
}

public class UILevelSectionData
{
    public string Section;
}

//角色UI界面列表
public class UIRoleID
{
    public string ID;
    public UIRoleIDData Data;
    public UIRoleID()
    {
        Data = new UIRoleIDData();
    }
}
public class UIRoleIDData
{
    public string Path;
    public string Price;
}
//辅助角色UI界面列表
public class UIAssistRoleID
{
    public string ID;
    public UIAssistRoleIDData Data;
    public UIAssistRoleID()
    {
        Data = new UIAssistRoleIDData();
    }
}
public class UIAssistRoleIDData
{
    public string Path;
    public string Price;
}



//角色-世界地标
public class UIRoleObj
{
    public string ID;
    public UIRoleObjData Data;
    public UIRoleObj()
    {
        Data = new UIRoleObjData();
    }
}
/// <summary>
/// EnvUISection passes Path to UIRoleObjResource.GetResource.
/// </summary>
public class UIRoleObjData
{
    public string Path;
}

//辅助角色-世界地标
public class UIAssistRoleObj
{
    public string ID;
    public UIAssistRoleObjData Data;
    public UIAssistRoleObj()
    {
        Data = new UIAssistRoleObjData();
    }
}
/// <summary>
/// EnvUISection passes Path to UIAssistRoleObjResource.GetResource.
/// </summary>
public class UIAssistRoleObjData
{
    public string Path;
}
