using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the reward list prefab once and caches it, as SectionListResource does for the section
/// list.
/// </summary>
public class RewardListResource{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static readonly string ResourceRewardList = "RewardList";

    private static readonly string ResourcePath = "Prefabs/UI/RewardList/RewardList";

    private static GameObject GetRewardListResource() {
        if (ResourceDic.ContainsKey(ResourceRewardList) == false) {

            GameObject go = Resources.Load(ResourcePath) as GameObject;

            ResourceDic.Add(ResourceRewardList, go);
        }
        return ResourceDic[ResourceRewardList];
    }

    public static RewardListNicknack GetRewardList(Transform tfNode) {
        // The copy fills its parent at that parent's scale.
        GameObject go = Object.Instantiate(GetRewardListResource(), tfNode, true);
        RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<RewardListNicknack>();
    }
}
