/*
 * Keeps one cached ShotBallEventSystem prefab under the key "ShotBall". Init loads it once up
 * front, and GetShotBall instantiates a fresh copy under the given node on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShotBallResource
{
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();

    private static readonly string ResourceShotBall = "ShotBall";

    private static readonly string ResourcePath = "Prefabs/EventSystem/ShotBallEventSystem";

    private static bool _initFlag = false;

    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;

            GetShotBallResource();
        }
    }



    private static GameObject GetShotBallResource()
    {
        if (!ResourceDic.ContainsKey(ResourceShotBall))
        {
            GameObject goShotBall = Resources.Load(ResourcePath) as GameObject;

            ResourceDic.Add(ResourceShotBall, goShotBall);
        }
        return ResourceDic[ResourceShotBall];
    }

    public static ShotBallEventSystem GetShotBall(Transform tfNode)
    {
        GameObject shotBall = GameObject.Instantiate(GetShotBallResource(), tfNode, true);
        RectTransform rectTransform = shotBall.GetComponent<RectTransform>();
        // A zero anchored position and size delta make the rect exactly match its anchors inside
        // tfNode. Setting scale to one undoes the scaling added by keeping the world position.
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;
        shotBall.transform.localScale = Vector3.one;
        return shotBall.GetComponent<ShotBallEventSystem>();
    }

}
