/*
 * Pools instantiated prefabs for props, roads and effects under a persistent root object. Spawn
 * calls reuse an inactive pooled instance with the same name, or load the prefab from Resources
 * once per path and instantiate new copies keyed by hash code. Despawn deactivates an instance,
 * lets its EnvNodeBase release itself and parks it under its group for reuse. The _Name and
 * _GameObject prop variants destroy the instance and drop it from the pool instead. Release
 * destroys every pooled instance but keeps the loaded prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvSpawnDic
{
    private static EnvSpawnDic _instance = null;
    private const string DicName = "EnvDic";
    private Transform _dicParent;
    private const string PropName = "PropName";
    private Transform _propParent;
    private const string RoadName = "RoadName";
    private Transform _roadParent;
    private const string EffectName = "EffectName";
    private Transform _effectParent;
    /// <summary>
    /// Prefab cache keyed by Resources path, shared by all three groups.
    /// </summary>
    private Dictionary<string, GameObject> _dicGo = new Dictionary<string, GameObject>();
    /// <summary>
    /// Pooled instances for each group, keyed by GetHashCode; active and inactive instances both
    /// stay listed.
    /// </summary>
    private Dictionary<int, Transform> _propDic = new Dictionary<int, Transform>();
    private Dictionary<int, Transform> _roadDic = new Dictionary<int, Transform>();
    private Dictionary<int, Transform> _effectDic = new Dictionary<int, Transform>();

    /// <summary>
    /// The first access builds the root and group objects.
    /// </summary>
    public static EnvSpawnDic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EnvSpawnDic();
                _instance.CreateIt();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns the instance without creating it, so it is null until Instance has been read.
    /// </summary>
    public static EnvSpawnDic GetEffectInstance()
    {
        return _instance;
    }

    /// <summary>
    /// The root must exist before the groups, which are parented to it. Only the root is marked
    /// DontDestroyOnLoad, and the children persist with it.
    /// </summary>
    private void CreateIt()
    {
        this.CreateEnvDicParent(ref this._dicParent, DicName);
        this.CreatePropDicParent(ref this._dicParent, ref this._propParent, PropName);
        this.CreatePropDicParent(ref this._dicParent, ref this._effectParent, EffectName);
        this.CreatePropDicParent(ref this._dicParent, ref this._roadParent, RoadName);
    }

    /// <summary>
    /// Prefabs in _dicGo stay loaded, so later spawns skip Resources.Load.
    /// </summary>
    public void Release()
    {
        this.SpawnRelease(ref this._propDic);
        this.SpawnRelease(ref this._roadDic);
        this.SpawnRelease(ref this._effectDic);
    }

    private void CreateEnvDicParent(ref Transform tf, string name)
    {
        if (tf == null)
        {
            GameObject parentObj = new GameObject(name);
            parentObj.transform.localPosition = Vector3.zero;
            parentObj.transform.localEulerAngles = Vector3.zero;
            parentObj.transform.localScale = Vector3.one;
            tf = parentObj.transform;
            Object.DontDestroyOnLoad(parentObj);
        }
    }

    private void CreatePropDicParent(ref Transform tfparent, ref Transform tf, string name)
    {
        if (tf == null)
        {
            GameObject parentObj = new GameObject(name);
            parentObj.transform.localPosition = Vector3.zero;
            parentObj.transform.localEulerAngles = Vector3.zero;
            parentObj.transform.localScale = Vector3.one;
            parentObj.transform.SetParent(tfparent);
            tf = parentObj.transform;
        }
    }

    /// <summary>
    /// Reuse takes the first inactive match and returns only that one, ignoring count. With no
    /// match, count copies are made and the last one is returned; the others stay in the pool for
    /// later reuse. Example: count 3 creates three copies with the given active state and returns
    /// the third. Matching is by name only, so the path is not checked on reuse.
    /// </summary>
    private Transform GetSpawn(ref Dictionary<int, Transform> dicTf, ref Dictionary<string, GameObject> dicGo, string name, string path, Transform parent, bool active = true, int count = 1)
    {
        Transform transform = null;
        foreach (KeyValuePair<int, Transform> pair in dicTf)
        {
            if (pair.Value.name.Equals(name) && (!pair.Value.gameObject.activeSelf))
            {
                transform = pair.Value;
                break;
            }
        }
        if (transform == null)
        {
            if (!dicGo.ContainsKey(path))
            {
                dicGo.Add(path, (GameObject) Resources.Load(path));
            }
            for (int i = 0; i < count; i++)
            {
                GameObject instance = Object.Instantiate(dicGo[path]);
                instance.name = name;
                instance.transform.SetParent(parent);
                transform = instance.transform;
                transform.gameObject.SetActive(active);
                // The key is the object's hash code. GameObjectRelease_Destory looks instances up
                // with the same key.
                dicTf.Add(instance.GetHashCode(), instance.transform);
            }
        }
        else
        {
            transform.gameObject.SetActive(active);
        }
        return transform;
    }

    /// <summary>
    /// Keys are copied first because removing entries while enumerating the dictionary would throw.
    /// </summary>
    private void SpawnRelease(ref Dictionary<int, Transform> dicTf)
    {
        List<int> list = new List<int>();
        foreach (KeyValuePair<int, Transform> pair in dicTf)
        {
            list.Add(pair.Key);
        }
        foreach (int key in list)
        {
            Object.Destroy(dicTf[key].gameObject);
            dicTf.Remove(key);
        }
        list.Clear();
        dicTf.Clear();
    }

    /// <summary>
    /// Deactivates the object before calling the component's ReleaseIt, then resets the local
    /// transform and reparents it to the group. The pool entry is kept, so GetSpawn can reuse the
    /// object.
    /// </summary>
    private void GameObjectRelease(ref GameObject go, Transform parent)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
        EnvNodeBase component = go.GetComponent<EnvNodeBase>();
        if (component != null)
        {
            component.ReleaseIt();
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.SetParent(parent);
    }

    /// <summary>
    /// Applies the same reset as GameObjectRelease, then destroys the object and removes its entry.
    /// Throws KeyNotFoundException if the object was not spawned into this pool.
    /// </summary>
    private void GameObjectRelease_Destory(GameObject go, Transform parent, ref Dictionary<int, Transform> dicTf)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
        EnvNodeBase component = go.GetComponent<EnvNodeBase>();
        if (component != null)
        {
            component.ReleaseIt();
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.SetParent(parent);
        int hashCode = go.GetHashCode();
        Object.Destroy(dicTf[hashCode].gameObject);
        dicTf.Remove(hashCode);
    }

    /// <summary>
    /// Works like GameObjectRelease but calls RangeClearingIt instead of ReleaseIt; the object
    /// stays pooled.
    /// </summary>
    private void GameObjectRangeClearing(ref GameObject go, Transform parent)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
        EnvNodeBase component = go.GetComponent<EnvNodeBase>();
        if (component != null)
        {
            component.RangeClearingIt();
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.SetParent(parent);
    }

    public Transform SpawnProp(string name, string path, bool active = true, int count = 1)
    {
        return this.GetSpawn(ref this._propDic, ref this._dicGo, name, path, this._propParent, active, count);
    }

    public void DespawnProp(GameObject go)
    {
        this.GameObjectRelease(ref go, this._propParent);
    }

    public void RangeClearingProp(GameObject go)
    {
        this.GameObjectRangeClearing(ref go, this._propParent);
    }

    /// <summary>
    /// Only reparents to the prop group; the object stays active, and SetParent keeps its world
    /// transform.
    /// </summary>
    public void IndependentProp(GameObject go)
    {
        if (go.transform.parent != this._propParent)
        {
            go.transform.SetParent(this._propParent);
        }
    }

    /// <summary>
    /// Returns the world position, world euler angles and local scale of each active prop with that
    /// name, or an empty list if none match.
    /// </summary>
    public List<EnvSpawnDic_PRS> GetProp_PRS(string name)
    {
        List<EnvSpawnDic_PRS> list = new List<EnvSpawnDic_PRS>();
        foreach (KeyValuePair<int, Transform> pair in this._propDic)
        {
            if (pair.Value.name.Equals(name) && pair.Value.gameObject.activeSelf)
            {
                Transform value = pair.Value;
                EnvSpawnDic_PRS environ_prs = new EnvSpawnDic_PRS(value.position, value.eulerAngles, value.localScale);
                list.Add(environ_prs);
            }
        }
        return list;
    }

    /// <summary>
    /// Collects matches first, because GameObjectRelease_Destory removes entries from _propDic,
    /// which would break enumeration. Only active instances are destroyed; inactive pooled
    /// instances with the same name remain.
    /// </summary>
    public void DespawnProp_Name(string name)
    {
        List<Transform> list = new List<Transform>();
        foreach (KeyValuePair<int, Transform> pair in this._propDic)
        {
            if (pair.Value.name.Equals(name) && pair.Value.gameObject.activeSelf)
            {
                list.Add(pair.Value);
            }
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            this.GameObjectRelease_Destory(list[i].gameObject, this._propParent, ref this._propDic);
        }
    }

    public void DespawnProp_GameObject(GameObject go)
    {
        this.GameObjectRelease_Destory(go, this._propParent, ref this._propDic);
    }

    public Transform SpawnRoad(string name, string path, bool active = true, int count = 1)
    {
        return this.GetSpawn(ref this._roadDic, ref this._dicGo, name, path, this._roadParent, active, count);
    }

    public void DespawnRoad(GameObject go)
    {
        this.GameObjectRelease(ref go, this._roadParent);
    }

    public Transform SpawnEffect(string name, string path, bool active = true, int count = 1)
    {
        return this.GetSpawn(ref this._effectDic, ref this._dicGo, name, path, this._effectParent, active, count);
    }

    public void DespawnEffect(GameObject go)
    {
        this.GameObjectRelease(ref go, this._effectParent);
    }
}

public class EnvSpawnDic_PRS
{
    public Vector3 _position;
    public Vector3 _rotation;
    public Vector3 _scale;

    public EnvSpawnDic_PRS(Vector3 position, Vector3 rotation, Vector3 scale)
    {
        this._position = position;
        this._rotation = rotation;
        this._scale = scale;
    }
}
