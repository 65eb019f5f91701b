/*
 * Loads the Communication prefab from Resources, caching the asset, and instantiates it as a
 * persistent object whose Communication component is returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvComResource
{
    #region - 资源 -
	#region 通信资源
    //通信资源池
    private static readonly Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    //路径
	private static readonly string ResourcePath = "Prefabs/UI/UICommunication/Communication";
	private static readonly string ResourceName = "Communication";
    #endregion
    #endregion

    #region - 操作 -
	#region 通信
    //初始化
    private static bool _initFlag = false;
    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
        }
    }
	private static GameObject GetComResource(){
		if (!ResourceDic.ContainsKey(ResourceName))
		{
			GameObject obj = (GameObject)Resources.Load(ResourcePath);
			ResourceDic.Add(ResourceName, obj);
		}
		return ResourceDic[ResourceName];
	}
	public static Communication GetCom(Transform tfNode = null){
		// Each call makes a new instance; only the prefab asset is cached, not the created object.
		GameObject root =GameObject.Instantiate(GetComResource(),tfNode,true);
		// Named after the resource and given an identity local transform under tfNode.
		root.transform.name = ResourceName;
		root.transform.localPosition = Vector3.zero;
		root.transform.localEulerAngles = Vector3.zero;
		root.transform.localScale = Vector3.one;
		// Kept across scene loads, so the component stays reachable after the scene changes.
		GameObject.DontDestroyOnLoad(root);
		return root.GetComponent<Communication>();
	}
    #endregion
    #endregion
}
