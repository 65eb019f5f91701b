/*
 * Keeps two caches: prefabs loaded from "Prefabs/UI/MusicPlayer/<name>" and one live UIBase per
 * name. GetUIPanel instantiates a panel only on its first request, fits it to its parent and runs
 * CreateIt once, then returns that same instance. ReleaseResource destroys the instances but keeps
 * the prefabs, so the next request builds a new panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelResource
{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, UIBase> ResourceUIBaseDic = new Dictionary<string, UIBase>();

    private static readonly string ResourcePath = "Prefabs/UI/MusicPlayer";
    private static bool _initFlag = false;

    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
        }
    }
    private static GameObject GetUIPanelResource(string name)
    {
        if (!ResourceDic.ContainsKey(name))
        {
            GameObject goUIPanel = Resources.Load(ResourcePath + "/" + name) as GameObject;

            ResourceDic.Add(name, goUIPanel);

        }
        return ResourceDic[name];
    }

    public static UIBase GetUIPanel(string name, Transform tfNode)
    {
        // tfNode is used only when building, so later calls with another parent return the panel
        // where it already is.
        if (!ResourceUIBaseDic.ContainsKey(name))
        {
            GameObject uiPanel = GameObject.Instantiate(GetUIPanelResource(name), tfNode, true);
            RectTransform rectTransform = uiPanel.GetComponent<RectTransform>();
            rectTransform.anchoredPosition3D = Vector3.zero;
            rectTransform.sizeDelta = Vector2.zero;
            uiPanel.transform.localScale = Vector3.one;

            UIBase uiControl = uiPanel.GetComponent<UIBase>();
            uiControl.CreateIt();

            ResourceUIBaseDic.Add(name, uiControl);
        }
        return ResourceUIBaseDic[name];
    }

    public static void ReleaseResource()
    {
        foreach (UIBase value in ResourceUIBaseDic.Values)
        {
            GameObject.Destroy(value.gameObject);
        }
        // Clearing right after Destroy lets the same name be rebuilt in the same frame, although
        // Unity removes the old objects at the end of the frame.
        ResourceUIBaseDic.Clear();
    }




}
