/*
 * Loads UI prefabs from Resources under Prefabs/UI/ScrollView/ once per name, caches them in a
 * static dictionary and instantiates copies under a given parent. Both factory methods zero the
 * anchored position and size delta and set the scale to one, so the copy's rect matches its anchor
 * area, then return its UIScrollImage or ScrollView component.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewResource {

    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly string ResourcePath = "Prefabs/UI/ScrollView/";
    private static readonly string ResourceViewName = "ScrollView";
    private static readonly string ResourceImageName = "ScrollImage";
    private static bool initFlag = false;

    /// <summary>
    /// Only sets a flag; no prefab is loaded here.
    /// </summary>
    public void Init() {

        if (initFlag == false) {
            initFlag = true;
        }
    }

    private static GameObject GetScrollResource(string name) {
        // The first load result is cached, so every later call for that name returns the same
        // object, even a null one.
        if (ResourceDic.ContainsKey(name) == false) {

            GameObject go = Resources.Load(ResourcePath + name) as GameObject;

            ResourceDic.Add(name, go);
        }
        return ResourceDic[name];
    }

    public static UIScrollImage GetScrollImage(Transform tfNode) {
        // worldPositionStays is true, which keeps the prefab's world values; position, size and
        // scale are therefore reset next.
        GameObject go = Object.Instantiate(GetScrollResource(ResourceImageName), tfNode, true);
        RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<UIScrollImage>();
    }

    public static ScrollView GetScrollView(Transform tfNode) {
        GameObject go = Object.Instantiate(GetScrollResource(ResourceViewName), tfNode, true);
        RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<ScrollView>();
    }
}
