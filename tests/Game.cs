using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game through its bootstrap with saved data in a new temporary folder, as a new
/// player's first start, and brings it to the main menu.
/// </summary>
public static class Game
{
    public static string StartToMenu()
    {
        string saveFolder = Path.Combine(Path.GetTempPath(), "MusicRunTests", Path.GetRandomFileName());
        Directory.CreateDirectory(saveFolder);
        Engine.PersistentDataPath = saveFolder;
        Device.Start();
        for (int i = 0; i < 600 && !Device.IsOpen(UICtlGlobal.MusicMainPanel); i++)
        {
            Device.Frames(1);
        }
        return saveFolder;
    }

    public static T Panel<T>(string name) where T : UIBase
    {
        return (T)UIManagerCtl.Instance.GetPanel(name);
    }

    /// <summary>The names of the active children of the object at the given path.</summary>
    public static System.Collections.Generic.List<string> ActiveChildren(string path)
    {
        var names = new System.Collections.Generic.List<string>();
        Transform parent = GameObject.Find(path).transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.activeSelf) names.Add(parent.GetChild(i).name);
        }
        return names;
    }
}
