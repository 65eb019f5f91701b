/*
 * Loads the section-list prefab from Resources once, caches it in a static dictionary under one
 * key and instantiates it under a given parent. The copy's anchored position and size delta are
 * zeroed and its scale set to one, and its SectionListNicknack component is returned. Init only
 * sets a flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class SectionListResource{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly string ResourceSectionList = "SectionList";

    private static readonly string ResourcePath = "Prefabs/UI/SectionList/SectionList";

    private static bool _initFlag = false;

    public static void Init() {
        if (_initFlag == false) {
            _initFlag = true;
        }
    }

    private static GameObject GetSectionListResource() {
        if (ResourceDic.ContainsKey(ResourceSectionList) == false) {

            // ResourcePath already names the prefab itself; the dictionary key serves only as the
            // cache key.
            GameObject go = Resources.Load(ResourcePath) as GameObject;

            ResourceDic.Add(ResourceSectionList, go);
        }
        return ResourceDic[ResourceSectionList];
    }

    public static SectionListNicknack GetSectionList(Transform tfNode) {
        GameObject go = Object.Instantiate(GetSectionListResource(), tfNode, true);
        RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<SectionListNicknack>();
    }
}
