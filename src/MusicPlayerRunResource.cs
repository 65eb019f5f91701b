/*
 * Caches prefabs loaded from Resources by name. GetPlayer instantiates a new unparented copy on
 * every call and returns its MusicPlayerRunController; Init only sets a flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicPlayerRunResource
{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();

    private static bool _initFlag = false;

    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
        }
    }
    public static GameObject GetPlayerResource(string name)
    {
        if (!ResourceDic.ContainsKey(name))
        {
            GameObject goPlayer = Resources.Load(name) as GameObject;

            ResourceDic.Add(name, goPlayer);
        }
        return ResourceDic[name];
    }

    public static MusicPlayerRunController GetPlayer(string name)
    {
        GameObject playerObj = GameObject.Instantiate(GetPlayerResource(name), null, true);
        // Returns null if the prefab lacks the component; a prefab that failed to load makes
        // Instantiate throw.
        return playerObj.GetComponent<MusicPlayerRunController>();
    }
}
