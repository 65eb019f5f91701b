using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's saved data: settings, mode, level, gold and the owned and selected roles and
/// assists. Created on first use from the save file under Application.persistentDataPath; with no
/// file, or a field missing from it, the default below stands.
/// </summary>
public class MusicPlayerData
{
    private const string SaveFileName = "MusicPlayerData.json";

    /*设置: 1开 0关*/
    public int music = 1;
    public int audio = 1;
    public int vibration = 1;

    /*0普通 1地狱*/
    public int gameMode = 0;
    /*0是引导关*/
    public int gameLevel = 0;
    public int gold = 0;

    public int selectRole = 0;
    public int selectAssist = 0;
    /*已拥有的角色和辅助序号*/
    public List<int> ownRoles = new List<int>() { 0 };
    public List<int> ownAssists = new List<int>() { 0 };

    /*活动关*/
    public bool rewardMode = false;

    private static MusicPlayerData _instance = null;
    public static MusicPlayerData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Load();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Writes every public instance field. They are gathered by hand because LitJson would also
    /// follow the static Instance property and recurse.
    /// </summary>
    public void Save()
    {
        Dictionary<string, object> fields = new Dictionary<string, object>();
        foreach (FieldInfo field in typeof(MusicPlayerData).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            fields.Add(field.Name, field.GetValue(this));
        }

        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetSavePath(), JsonMapper.ToJson(fields));
    }

    private static string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath, SaveFileName);
    }

    private static MusicPlayerData Load()
    {
        string path = GetSavePath();
        if (!File.Exists(path))
        {
            return new MusicPlayerData();
        }
        return JsonMapper.ToObject<MusicPlayerData>(File.ReadAllText(path));
    }
}
