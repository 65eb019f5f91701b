/*
 * Caches GameObject prefabs from Resources by path and instantiates them under a parent;
 * InitResource only sets a flag. A path that fails to load caches null.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAssistRoleObjResource
{
    private static Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();

    private static bool initFlag = false;

    public static void InitResource()
    {
        if (!initFlag)
        {
            initFlag = true;
        }

    }

    public static GameObject GetResource(string path)
    {
        if (!ResourceDic.ContainsKey(path))
        {
            GameObject objRes = Resources.Load(path) as GameObject;

            ResourceDic.Add(path, objRes);
        }
        return ResourceDic[path];
    }

    public static GameObject GetAssistRoleObj(Transform tfNode, string path)
    {
        GameObject role = GameObject.Instantiate(GetResource(path), tfNode, true);
        // The copy is instantiated with its world position kept, then its local position, scale
        // and rotation are reset so it lines up with tfNode.
        role.transform.localPosition = Vector3.zero;
        role.transform.localScale = Vector3.one;
        role.transform.localEulerAngles = Vector3.zero;

        return role;
    }
}
