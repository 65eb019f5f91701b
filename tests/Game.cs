using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Helpers shared by the test files: starts the game through its bootstrap (as a new player's
/// first start, or with a given save) and brings it to the main menu, goes on to the run screen
/// and shoots, answers as the host, and reads the save file, the track's pools, the screen and
/// the sounds.
/// </summary>
public static class Game
{
    const string SaveFileName = "MusicPlayerData.json";

    /// <summary>A new empty folder under the temporary folder.</summary>
    public static string TempFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "MusicRunTests", Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Starts the game with saved data in a new empty folder and brings it to the menu; returns the folder.</summary>
    public static string StartToMenu()
    {
        string saveFolder = TempFolder();
        StartIn(saveFolder);
        return saveFolder;
    }

    /// <summary>A new save folder holding the given save file, as earlier plays left it.</summary>
    public static string SavedFolder(string saveJson)
    {
        string folder = TempFolder();
        File.WriteAllText(Path.Combine(folder, SaveFileName), saveJson);
        return folder;
    }

    /// <summary>Starts the game with its saved data in the given folder and brings it to the menu.</summary>
    public static void StartIn(string folder)
    {
        Engine.PersistentDataPath = folder;
        Device.Start();
        for (int i = 0; i < 600 && !Device.IsOpen(UICtlGlobal.MusicMainPanel); i++) Device.Frames(1);
    }

    /// <summary>The save file in the given folder.</summary>
    public static JsonData SaveFile(string folder)
    {
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(folder, SaveFileName)));
    }

    /// <summary>A value of the running game's save file as JSON text.</summary>
    public static string Saved(string key)
    {
        return SaveFile(Application.persistentDataPath)[key].ToJson();
    }

    public static T Panel<T>(string name) where T : UIBase
    {
        return (T)UIManagerCtl.Instance.GetPanel(name);
    }

    /// <summary>
    /// The menu's start, the given wait (the ready delay) and the run's start; returns whether both
    /// taps found their button.
    /// </summary>
    public static bool ToRunScreen(float readySeconds = 1)
    {
        bool started = Device.Tap("MusicMainPanel/BtnStart");
        Device.Seconds(readySeconds);
        bool running = Device.Tap("MusicRunPanel/BtnStart");
        return started && running;
    }

    /// <summary>
    /// Aims at screen point (x, 1200) on the shot area and releases, then waits the given time for
    /// the kick and the ball's flight; returns whether there was a shot area to drag on.
    /// </summary>
    public static bool Shoot(float x, float seconds)
    {
        bool dragged = Device.Drag(x, 1200);
        Device.Seconds(seconds);
        return dragged;
    }

    /// <summary>The host's answer, as the Android side sends it, then one frame (or the given seconds).</summary>
    public static void HostReply(string code, float seconds = 0)
    {
        EnvComCaller.GetCom().OnMessageCall(code);
        if (seconds > 0) Device.Seconds(seconds);
        else Device.Frames(1);
    }

    /// <summary>
    /// The active objects of a pool under EnvDic ("PropName", "RoadName", ...) in the pool's order;
    /// only those named id if one is given.
    /// </summary>
    public static List<Transform> ActiveInPool(string pool, string id = null)
    {
        List<Transform> found = ActiveChildrenOf(GameObject.Find("EnvDic/" + pool).transform);
        return found.FindAll(child => id == null || child.name == id);
    }

    /// <summary>The names of the active children of the active object at that path suffix.</summary>
    public static List<string> ActiveChildren(string path)
    {
        return ActiveChildrenOf(Device.Find(path)).ConvertAll(child => child.name.Replace("(Clone)", ""));
    }

    static List<Transform> ActiveChildrenOf(Transform parent)
    {
        var children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.activeSelf) children.Add(parent.GetChild(i));
        }
        return children;
    }

    /// <summary>The sound of that name, once the game has made it (null before).</summary>
    public static AudioSource Sound(string name)
    {
        GameObject go = GameObject.Find("Audio_" + name);
        return go == null ? null : go.GetComponent<AudioSource>();
    }

    public static void AssertNear(Vector3 expected, Vector3 actual, float within)
    {
        Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", was " + actual);
    }
}
