/*
 * Lazily caches the six tables parsed by EnvUIAssistData in static fields. Each property getter
 * first calls its Load method, which parses only while the field is still null. The first read
 * therefore does the JSON work, and later reads return the same dictionary; InitResource simply
 * triggers all six loads up front. Because loading is keyed on null, a table whose loader returned
 * null is parsed again on every read, and the getter keeps returning null.
 */
using System.Collections.Generic;

public class EnvUIAssistResource
{
    /// <summary>
    /// Null means either not yet loaded or the last load returned null; both cause a reload
    /// attempt.
    /// </summary>
    private static Dictionary<string, UIResLoadData> _uiResLoad = null;
    private static Dictionary<string, UILevelSectionData> _uiLevelSection = null;
    private static Dictionary<string, UIRoleIDData> _uiRoleID = null;
    private static Dictionary<string, UIAssistRoleIDData> _uiAssistRoleID = null;
    private static Dictionary<string, UIRoleObjData> _uiRoleObj = null;
    private static Dictionary<string, UIAssistRoleObjData> _uiAssistRoleObj = null;



    public static Dictionary<string, UIResLoadData> UIResLoad
    {
        get
        {
            // Returns the shared dictionary instance, so changes made by one caller are seen by
            // every other reader.
            LoadUIResLoad();
            return _uiResLoad;
        }
    }



    public static Dictionary<string, UILevelSectionData> UILevelSection
    {
        get
        {
            LoadUILevelSection();
            return _uiLevelSection;
        }
    }

    public static Dictionary<string, UIRoleIDData> UIRoleID
    {
        get
        {
            LoadUIRoleID();
            return _uiRoleID;
        }
    }

    public static Dictionary<string, UIAssistRoleIDData> UIAssistRoleID
    {
        get
        {
            LoadUIAssistRoleID();
            return _uiAssistRoleID;
        }
    }

    public static Dictionary<string, UIRoleObjData> UIRoleObj
    {
        get
        {
            LoadUIRoleObj();
            return _uiRoleObj;
        }
    }

    public static Dictionary<string, UIAssistRoleObjData> UIAssistRoleObj
    {
        get
        {
            LoadUIAssistRoleObj();
            return _uiAssistRoleObj;
        }
    }






    /// <summary>
    /// Calling this again only reparses tables that are still null.
    /// </summary>
    public static void InitResource()
    {
        LoadUIResLoad();
        LoadUILevelSection();
        LoadUIRoleID();
        LoadUIAssistRoleID();
        LoadUIRoleObj();
        LoadUIAssistRoleObj();
    }



    private static void LoadUIResLoad()
    {
        if (_uiResLoad == null)
        {
            _uiResLoad = EnvUIAssistData.LoadJson_UIResLoad();
        }
    }

    private static void LoadUILevelSection()
    {
        if (_uiLevelSection == null)
        {
            _uiLevelSection = EnvUIAssistData.LoadJson_UILevelSection();
        }
    }

    private static void LoadUIRoleID()
    {
        if (_uiRoleID == null)
        {
            _uiRoleID = EnvUIAssistData.LoadJson_UIRoleID();
        }
    }

    private static void LoadUIAssistRoleID()
    {
        if (_uiAssistRoleID == null)
        {
            _uiAssistRoleID = EnvUIAssistData.LoadJson_UIAssistRoleID();
        }
    }

    private static void LoadUIRoleObj()
    {
        if (_uiRoleObj == null)
        {
            _uiRoleObj = EnvUIAssistData.LoadJson_UIRoleObj();
        }
    }

    private static void LoadUIAssistRoleObj()
    {
        if (_uiAssistRoleObj == null)
        {
            _uiAssistRoleObj = EnvUIAssistData.LoadJson_UIAssistRoleObj();
        }
    }



}
