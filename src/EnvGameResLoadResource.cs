/*
 * Keeps every ScriptableObject loaded from Resources in a static dictionary keyed by path, so each
 * path is loaded once; InitResource only sets a flag and loads nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源加载管理类
/// </summary>
public class EnvGameResLoadResource
{
    private static Dictionary<string, ScriptableObject> ResourceDic = new Dictionary<string, ScriptableObject>();

    private static bool initFlag = false;

    public static void InitResource()
    {
        if (!initFlag)
        {
            initFlag = true;
        }
    }

    public static ScriptableObject GetResource(string path)
    {
        if (!ResourceDic.ContainsKey(path))
        {
            // A missing asset loads as null, and that null is cached too.
            ScriptableObject objRes = Resources.Load<ScriptableObject>(path);

            ResourceDic.Add(path, objRes);
        }
        return ResourceDic[path];
    }
}
