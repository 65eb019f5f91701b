/*
 * The EventSystem prefab is loaded from Resources once and cached in a static dictionary, and
 * copies are instantiated on request. Init only warms the cache; GetEventSystem also loads it
 * lazily.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class EventSystemResource
{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly string ResourceEventSystem = "EventSystem";
    private static readonly string ResourcePath = "Prefabs/EventSystem";

    private static bool _initFlag = false;
    private static bool _onlyOne = false;

    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
            GetEventSystemResource();
        }
    }

    private static GameObject GetEventSystemResource()
    {
        if (!ResourceDic.ContainsKey(ResourceEventSystem))
        {
            var obj = (GameObject)Resources.Load(ResourcePath + "/" + ResourceEventSystem);
            // If Resources.Load finds nothing, null is cached and never reloaded, so Instantiate
            // later fails.
            ResourceDic.Add(ResourceEventSystem, obj);
        }

        return ResourceDic[ResourceEventSystem];
    }

    public static GameObject GetEventSystem(Transform tfNode = null)
    {
        // worldPositionStays is true, so the copy keeps its world pose under tfNode.
        return Object.Instantiate(GetEventSystemResource(), tfNode, true);
    }

}
