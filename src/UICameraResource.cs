/*
 * Loads the UI camera prefab from Resources once, caches it in a static dictionary, and returns a
 * new instance on each GetUICamera call. Init only forces the first load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICameraResource
{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly string ResourceUICamera = "UICamera";
    private static readonly string ResourcePath = "Prefabs/UI/UICamera";

    private static bool _initFlag = false;
    private static bool _onlyOne = false;

    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;


            GetUICameraResource();
        }

    }

    private static GameObject GetUICameraResource()
    {
        if (!ResourceDic.ContainsKey(ResourceUICamera))
        {
            // Resources.Load returns null for a missing path, and that null would be cached, so
            // later calls would not try again.
            GameObject gameObj = (GameObject)Resources.Load(ResourcePath + "/" + ResourceUICamera);
            ResourceDic.Add(ResourceUICamera, gameObj);
        }
        return ResourceDic[ResourceUICamera];
    }

    public static GameObject GetUICamera(Transform tfNode = null)
    {
        return UnityEngine.Object.Instantiate(GetUICameraResource(), tfNode, true);
    }
}
