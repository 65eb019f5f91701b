/*
 * Loads audio assets from Unity Resources into static caches: clips by name under the Audio
 * folder, and a single instance of the manager prefab that AudioManager uses as its root.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioResource
{
    #region - 资源 -
	#region 音乐资源
    //音乐资源池
    private static readonly Dictionary<string, AudioClip> ResourceDic = new Dictionary<string, AudioClip>();
    //路径
    private static readonly string ResourcePath = "Audio";
    //预设
    private static GameObject ResourceAudioPrefab = null;
    private static Object ResourceAudioPrefabObj = null;
    //路径
    private static readonly string ResourceAudioPrefabPath = "Prefabs/AudioManager/AudioManager";
    #endregion
    #endregion

    #region - 操作 -
	#region 音乐
    //初始化
    private static bool _initFlag = false;
    public static void Init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
        }
    }
    //获得资源
    public static AudioClip GetAudioResource(string name)
    {
        // The result is cached even when Resources.Load finds nothing, so a missing name keeps
        // returning null without loading again.
        if (!ResourceDic.ContainsKey(name))
        {
            AudioClip obj = Resources.Load<AudioClip>(ResourcePath + "/" + name);
            ResourceDic.Add(name, obj);
        }
        return ResourceDic[name];
    }
    static Object GetAudioPrefabResource()
    {
        if (ResourceAudioPrefabObj == null)
        {
            ResourceAudioPrefabObj = Resources.Load(ResourceAudioPrefabPath);
        }
        return ResourceAudioPrefabObj;
    }
    public static GameObject GetAudioPrefab(Transform tfNode = null)
    {
        // Instantiated once; tfNode matters only on the first call, and later calls return the
        // same instance whatever parent is passed.
        if (ResourceAudioPrefab == null)
        {
            ResourceAudioPrefab = (GameObject)GameObject.Instantiate(GetAudioPrefabResource(), tfNode, true);
        }
        return ResourceAudioPrefab;
    }
    #endregion
    #endregion
}
