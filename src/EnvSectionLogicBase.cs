/*
 * Streams a track made of road pieces and the props placed along them. It keeps a queue of at most
 * five spawned roads and a list of the props it has spawned. InitLevel resets state, builds an
 * EnvSectionDataBase and spawns three roads. Each RoadLogic_NextRoad reads the next unit info,
 * places its props and then its road at the recorded end point. The road's EndPoint child becomes
 * the new end point, and the level, road and cycle indices advance. Branching keeps the two oldest
 * roads, recycles the rest and continues from a nearby BranchPoint. All objects come from and
 * return to EnvSpawnDic.Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvSectionLogicBase
{
    //关卡长度
    private int _curLevelList;
    //关卡道路ID长度
    private int _curRoadIdList;
    //上一段道路的终点
    private Vector3 _recordEndRoadPosition;
    /// <summary>
    /// Paired with _recordEndRoadPosition. InitLevel starts them at offsetPosition and zero
    /// rotation, and they are then replaced by each new road's EndPoint or by a found BranchPoint.
    /// </summary>
    private Vector3 _recordEndRoadRotation;
    //区间道具
    private List<GameObject> _listProp;

    //道路队列
    private Queue<GameObject> _queueRoad;

    /// <summary>
    /// Scratch transforms used as temporary parents, so that local offsets from the data become
    /// world placements.
    /// </summary>
    private GameObject _roadPoint;
    private GameObject _propPoint;
    /// <summary>
    /// Re-parented under _propPoint for each group so a group's offsets are applied inside the prop
    /// anchor.
    /// </summary>
    private GameObject _groupPoint;
    //独立道具
    private GameObject _sectionPropPoint;
    /// <summary>
    /// Same role as _groupPoint, but under _sectionPropPoint for props placed by
    /// PropLogic_StealthSectionProp.
    /// </summary>
    private GameObject _sectionGroupPoint;

    //隐藏本体
    private bool _hideFlag;
    //循环道路列表
    private string _cycleList;
    //循环ID
    private int _cycleListId;
    //是否结束当前循环道路
    private bool _isCycleFinish;
    
    /// <summary>
    /// Replaced by a new instance on every InitLevel and InitLevelCustom, which re-runs the level
    /// pick.
    /// </summary>
    private EnvSectionDataBase _envSectionDataBase;
    
    /// <summary>
    /// 5 and 3. Their difference, 2, is the number of roads a branch keeps.
    /// </summary>
    private readonly int _maxRoadCount = EnvSectionGlobalData.MaxRoadCount;
    private readonly int _initRoadCount = EnvSectionGlobalData.InitRoadCount;
    
    private readonly float _branchDistance = EnvSectionGlobalData.BranchDistance;

    /// <summary>
    /// Kept as a string and parsed with int.Parse on every custom branch call.
    /// </summary>
    private readonly string _fixRoadId = EnvSectionGlobalData.RoadFixId;


    /// <summary>
    /// 关卡初始化信息
    /// </summary>
    public void InitLevel(int level, int baseData, Vector3 offsetPosition)
    {
        //重置数据
        _curLevelList = 0;
        _curRoadIdList = 0;
        // The first road starts exactly at the given offset, with zero rotation.
        _recordEndRoadPosition = offsetPosition;
        _recordEndRoadRotation = Vector3.zero;
        _listProp = new List<GameObject>();
        _queueRoad = new Queue<GameObject>();
        _hideFlag = false;
        _cycleList = string.Empty;
        _cycleListId = 0;
        
        // Anchors are created only when null, so repeated InitLevel calls reuse them.
        // HideAndDontSave keeps them out of the hierarchy and out of saved scenes.
        if (_roadPoint == null)
        {
            _roadPoint = new GameObject(string.Empty);
            _roadPoint.hideFlags = HideFlags.HideAndDontSave;
        }
        if (_propPoint == null)
        {
            _propPoint = new GameObject(string.Empty);
            _propPoint.hideFlags = HideFlags.HideAndDontSave;
        }
        if (_groupPoint == null)
        {
            _groupPoint = new GameObject(string.Empty);
            _groupPoint.hideFlags = HideFlags.HideAndDontSave;
        }
        if (_sectionPropPoint == null)
        {
            _sectionPropPoint = new GameObject(string.Empty);
            _sectionPropPoint.hideFlags = HideFlags.HideAndDontSave;
        }
        if (_sectionGroupPoint == null)
        {
            _sectionGroupPoint = new GameObject(string.Empty);
            _sectionGroupPoint.hideFlags = HideFlags.HideAndDontSave;
        }
        
        //初始化数据
        _envSectionDataBase = new EnvSectionDataBase();
        //初始化固定和辅助数据
        _envSectionDataBase.InitLevel(level, baseData);
        
        // Three NextRoad calls; each one adds a road only when the entry's first item is a road
        // CID.
        InitRoadProp(_initRoadCount);
    }

    /// <summary>
    /// 这种模式下可以跳level但不能跳以前
    /// </summary>
    /// <param name="baseData"></param>
    private void InitLevelCustom(int baseData)
    {
        //重置数据
        _curLevelList = 0;
        // Unlike InitLevel, this keeps the position, rotation, queue and prop list, so the new
        // roads continue from the point ReleaseBranchRoad chose.
        _curRoadIdList = 0;
        _cycleList = string.Empty;
        _cycleListId = 0;
        
        //初始化数据
        _envSectionDataBase = new EnvSectionDataBase();
        //初始化固定和辅助数据
        _envSectionDataBase.InitLevel(0, baseData);
        
        // 5 − 3 + 1 = 3 roads, which brings the two kept roads back up to five.
        InitRoadProp(_maxRoadCount - _initRoadCount + 1);
    }

    /// <summary>
    /// 初始化道路数量
    /// </summary>
    /// <param name="initRoadCount"></param>
    private void InitRoadProp(int initRoadCount)
    {
        for (int i = 0; i < initRoadCount; i++)
        {
            RoadLogic_NextRoad();
        }
    }

    public void UpdateLogic(Vector3 pos, int state, float speed)
    {
        // _hideFlag is set by HideIt and cleared only by InitLevel.
        if (_hideFlag)
        {
            return;
        }
        
        // Every tracked prop must carry EnvNodeBase, or this throws.
        foreach (var go in _listProp)
        {
            go.GetComponent<EnvNodeBase>().UpdateLogic(pos, state, speed);
        }
    }


    public void RoadLogic_NextRoad()
    {
       EnvUnitInfoData infoData;

       if (_cycleList != string.Empty)
       {
           //有循环从循环列表上读
           infoData = _envSectionDataBase.GetChainUnitInfoData(_cycleList, _curRoadIdList);
       }
       else
       {
           //没有循环道路下，从关卡数据上读
           infoData = _envSectionDataBase.GetUnitInfoData(_curLevelList,
               _curRoadIdList);
       }

       // With five roads queued (count > 4), the oldest road is recycled before the new one is
       // added, so this path keeps the queue at five.
       if (_queueRoad.Count > _maxRoadCount - 1)
       {
           RecycleRoad(_queueRoad.Dequeue());
       }
       // Props go first: both calls place at _recordEndRoadPosition, and creating the road then
       // moves that point. The reverse order would put the props at the new road's end.
       PropUnitInfoData(infoData);
       RoadUnitInfoData(infoData);
    }

    /// <summary>
    /// 分叉
    /// </summary>
    public void RoadLogic_BranchRoad(Vector3 pos)
    {
        // Only a full queue of five can branch; any other count ignores the call.
        if (_queueRoad.Count != _maxRoadCount)
        {
            return;
        }

        ReleaseBranchRoad(pos, _queueRoad.Count);
        // The release leaves the 5 − 3 = 2 kept roads, so this loop adds 3 roads and refills the
        // queue to five from the new branch point.
        if (_queueRoad.Count == _maxRoadCount - _initRoadCount)
        {
            for (int i = 0; i < _maxRoadCount - _initRoadCount + 1; i++)
            {
                RoadLogic_NextRoad();
            }
        }
    }
    
    public void RoadLogic_CustomBranchRoad(Vector3 pos, int baseData)
    {
        //分叉动作
        //baseData不小于20000
        if (_queueRoad.Count != _maxRoadCount || baseData < int.Parse(_fixRoadId))
        {
            return;
        }

        // Unlike RoadLogic_BranchRoad, the three new roads come from InitLevelCustom, after it
        // switches to the fixed level given by baseData.
        ReleaseBranchRoad(pos, _queueRoad.Count);
        InitLevelCustom(baseData);
    }

    private void ReleaseBranchRoad(Vector3 pos, int queueRoadCount)
    {
        //清空队列
        List<GameObject> listGo = new List<GameObject>();
        // Drains the queue into a list, oldest road first.
        for (int i = 0; i < queueRoadCount; i++)
        {
            listGo.Add(_queueRoad.Dequeue());
        }
      
        //保留前两条
        int count = listGo.Count;
        if (count > _maxRoadCount - _initRoadCount)
        {
            // Walks from the newest road down to index 2. With five roads, indices 4, 3 and 2 are
            // recycled and 0 and 1 are kept.
            for (int i = count - 1; i >= _maxRoadCount - _initRoadCount; i--)
            {
                RecycleRoad(listGo[i]);
            }
        }
        

        //获取分叉结束的路灯方向
        Collider[] colliders = Physics.OverlapSphere(pos,
            _branchDistance, 1 << EnvSectionGlobalData.PropLayer);
        // Takes the first collider tagged BranchPoint within 400 units on the prop layer. If there
        // is none, the end point stays where the last created road left it.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].tag.Equals(EnvSectionGlobalData.BranchPointTag))
            {
                _recordEndRoadPosition = colliders[i].transform.position;
                _recordEndRoadRotation = colliders[i].transform.eulerAngles;
                break;
            }
        }
        
        //再加入保留的两条
        for (int i = 0; i < _maxRoadCount - _initRoadCount; i++)
        {
            // The kept roads go back in their original order, so the oldest is still the first one
            // NextRoad recycles.
            _queueRoad.Enqueue(listGo[i]);
        }
    }

    public void ClearRangeProps(Vector3 pos, float dis)
    {
        //排除死亡后清除
        List<GameObject> _clearObjects = new List<GameObject>();
        for (int i = 0; i < _listProp.Count; i++)
        {
            // Collects only props strictly closer than dis whose EnvNodeBase reports ClearOut.
            // They are collected first because RangeClearingProp removes entries from _listProp.
            if (Vector3.Distance(pos, _listProp[i].transform.position) < dis
                &&_listProp[i].GetComponent<EnvNodeBase>() != null
                &&_listProp[i].GetComponent<EnvNodeBase>().ClearOut)
            {
                _clearObjects.Add(_listProp[i]);
            }
        }

        for (int i = _clearObjects.Count-1; i >=0 ; i--)
        {
            RangeClearingProp(_clearObjects[i]);
        }
        _clearObjects.Clear();
    }
    
    public void ResetRangeProps(Vector3 pos, float dis)
    {
        List<GameObject> _clearObjects = new List<GameObject>();
        for (int i = 0; i < _listProp.Count; i++)
        {
            // Same selection as ClearRangeProps but by ResetTheData; these props stay in _listProp
            // and only get ResetItValue.
            if (Vector3.Distance(pos, _listProp[i].transform.position) < dis
                &&_listProp[i].GetComponent<EnvNodeBase>() != null
                &&_listProp[i].GetComponent<EnvNodeBase>().ResetTheData)
            {
                _clearObjects.Add(_listProp[i]);
            }
        }

        for (int i = _clearObjects.Count-1; i >=0 ; i--)
        {
            _clearObjects[i].GetComponent<EnvNodeBase>().ResetItValue();
        }
        _clearObjects.Clear();
    }
    
    /// <summary>
    /// index is both the spawned prop's name and its key in the unit path table. With no relative
    /// transform, pos, rotation and scale are set as local values under whatever parent the spawn
    /// gave.
    /// </summary>
    public Transform RoadLogic_CreateProp(string index, string baseData, 
        Vector3 pos, Vector3 rotation, Vector3 scale)
    {
        //index作为ID
        return CreateUnitPath_Prop(index, _envSectionDataBase.GetUnitPathScene_Path(index),
            baseData, pos, rotation, scale, null, null);
    }
    
    /// <summary>
    /// 加载道路
    /// </summary>
    private void RoadUnitInfoData(EnvUnitInfoData unitInfoData)
    {
        // Only the first entry of Data is treated as road, and only when its CID is below
        // RoadMaxId. Otherwise no road is enqueued and the end point does not advance.
        var singleData = unitInfoData.Data[0];
        //初始化单个个体数据
        if (int.Parse(singleData.CID) < int.Parse(EnvSectionGlobalData.RoadMaxId))
        {
           // As for every unit in this class, Init runs before GetPosition, GetRotation and
           // GetScale are read.
           singleData.Init();
           
           // The anchor sits at the previous end point, so the road's offsets are applied relative
           // to it.
           _roadPoint.transform.position = _recordEndRoadPosition;
           _roadPoint.transform.localScale = Vector3.one;
           _roadPoint.transform.eulerAngles = _recordEndRoadRotation;
           
           CreateUnitPath_Road(singleData.CID, _envSectionDataBase.GetUnitPathScene_Path(singleData.CID),
               singleData.BaseData, singleData.GetPosition(), 
               singleData.GetRotation(), singleData.GetScale(), _roadPoint.transform);
        }
    }

    /// <summary>
    /// 加载独立对象
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <param name="baseData"></param>
    public void PropLogic_StealthSectionProp(Vector3 pos, Vector3 rot, string baseData)
    {
        // baseData is used as a unit key in the current mode's table, outside the level sequence
        // and without moving the indices.
        var infoData = _envSectionDataBase.GetUnitInfoDataWithBase(baseData);
        
        // Props are placed relative to the given pos and rot, independent of the road end point.
        _sectionPropPoint.transform.position = pos;
        _sectionPropPoint.transform.localScale = Vector3.one;
        _sectionPropPoint.transform.eulerAngles = rot;
        
        PropUnitInfoData_Create(infoData.Data, null, _sectionPropPoint
            .transform);

        var _listGroup = infoData.DataGroup;
        for (int i = 0, iMax = _listGroup.Count; i < iMax; i++)
        {
            _listGroup[i].Init();
            //设置组
            _sectionGroupPoint.transform.SetParent(_sectionPropPoint.transform);
            _sectionGroupPoint.transform.localPosition = _listGroup[i].GetPosition();
            _sectionGroupPoint.transform.localEulerAngles = _listGroup[i].GetRotation();
            _sectionGroupPoint.transform.localScale = _listGroup[i].GetScale();
            
            PropUnitInfoData_Create(_listGroup[i].Data, 
                _sectionGroupPoint.transform, _sectionPropPoint.transform);
        }
    }
    
    /// <summary>
    /// 加载道具
    /// </summary>
    /// <param name="unitInfoData"></param>
    private void PropUnitInfoData(EnvUnitInfoData unitInfoData)
    {
        // Same anchor placement as the road that follows, so the props line up with that road.
        _propPoint.transform.position = _recordEndRoadPosition;
        _propPoint.transform.localScale = Vector3.one;
        _propPoint.transform.eulerAngles = _recordEndRoadRotation;
        
        PropUnitInfoData_Create(unitInfoData.Data, null, _propPoint
            .transform);

        var _listGroup = unitInfoData.DataGroup;
        for (int i = 0, iMax = _listGroup.Count; i < iMax; i++)
        {
            _listGroup[i].Init();
            _groupPoint.transform.SetParent(_propPoint.transform);
            _groupPoint.transform.localPosition = _listGroup[i].GetPosition();
            _groupPoint.transform.localEulerAngles = _listGroup[i].GetRotation();
            _groupPoint.transform.localScale = _listGroup[i].GetScale();
            
            PropUnitInfoData_Create(_listGroup[i].Data, 
                _groupPoint.transform, _propPoint.transform);
        }
    }

    /// <summary>
    /// CID大于道路最大ID的作为道具创建
    /// </summary>
    private void PropUnitInfoData_Create(List<EnvUnitInfoDataSingle> signleListData, Transform groupTf, 
        Transform relativeTf)
    {
        for (int i = 0, iMax = signleListData.Count; i < iMax; i++)
        {
            // Only CIDs above RoadMaxId spawn here: 2001 is spawned as a prop, while 15 is
            // skipped. A non-numeric CID makes int.Parse throw.
            if (int.Parse(signleListData[i].CID) > int.Parse(EnvSectionGlobalData.RoadMaxId))
            {
                //初始化
                signleListData[i].Init();
                
                CreateUnitPath_Prop(signleListData[i].CID, 
                    _envSectionDataBase.GetUnitPathScene_Path(signleListData[i].CID),
                    signleListData[i].BaseData,
                    signleListData[i].GetPosition(), 
                    signleListData[i].GetRotation(), 
                    signleListData[i].GetScale(), groupTf, relativeTf);
            }
        }
    }

    public void HideIt()
    {
        // Stops UpdateLogic until the next InitLevel.
        _hideFlag = true;
        
        List<GameObject> _listClearObject = new List<GameObject>();
        if (_listProp != null)
        {
            for (int i = 0; i < _listProp.Count; i++)
            {
                _listClearObject.Add(_listProp[i]);
            }
            for (int i = _listClearObject.Count - 1; i >= 0; i--)
            {
                RecyclePropLogic(_listProp[i]);
            }
            _listClearObject.Clear();
        }
        
        if (_queueRoad != null)
        {
            // The count is read once before the loop, so every road that was queued at the start
            // is dequeued and recycled.
            for (int i = 0, iMax = _queueRoad.Count; i < iMax; i++)
            {
                RecycleRoad(_queueRoad.Dequeue());
            }
            _queueRoad.Clear();
        }
    }
    
    private Transform CreateUnitPath_Prop(string name, string path, string baseData,
        Vector3 pos, Vector3 rotaion, Vector3 scale, Transform groupTf, Transform relativeTf)
    {
        Transform _transformProp = EnvSpawnDic.Instance.SpawnProp(name, path ,true, 1);
        
        // Without relativeTf the values are local to the spawn's own parent. With groupTf they are
        // local to the group anchor; otherwise they are local to relativeTf.
        if (relativeTf == null)
        {
            _transformProp.localPosition = pos;
            _transformProp.localEulerAngles = rotaion;
            _transformProp.localScale = scale;
        }
        else
        {
            //初始化
            if (groupTf != null)
            {
                //设置组
                Transform historyTf = _transformProp.parent;
                _transformProp.SetParent(groupTf);
                
                _transformProp.localPosition = pos;
                _transformProp.localEulerAngles = rotaion;
                _transformProp.localScale = scale;
                
                // SetParent keeps world pose by default, so returning the prop to its old parent
                // keeps the placement computed under the group.
                _transformProp.SetParent(historyTf);
            }
            else
            {
                Transform historyTf = _transformProp.parent;
                _transformProp.SetParent(relativeTf);
                
                //连带父关系
                _transformProp.localPosition = pos;
                _transformProp.localEulerAngles = rotaion;
                _transformProp.localScale = scale;
                
                _transformProp.SetParent(historyTf);
            }
        }

        // Every created prop is tracked here for updates, range clearing and hiding.
        _listProp.Add(_transformProp.gameObject);

        var nodeBase = _transformProp.gameObject
            .GetComponent<EnvNodeBase>();
        // BaseData is set before InitIt. InitItValue receives the world position and rotation but
        // the local scale.
        nodeBase.BaseData = baseData;
        nodeBase.InitIt();
        nodeBase.InitItValue(_transformProp.position, _transformProp.eulerAngles,
            _transformProp.localScale);
        
        return _transformProp;
    }

    public void RecyclePropLogic(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        
        // Removes the prop from tracking before returning it to the pool; a null go is ignored.
        if (_listProp.Contains(go))
        {
            _listProp.Remove(go);
        }
        EnvSpawnDic.Instance.DespawnProp(go);
    }

    public void RangeClearingProp(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        
        if (_listProp.Contains(go))
        {
            _listProp.Remove(go);
        }

        // Same bookkeeping as RecyclePropLogic, but the pool's range-clearing call is used instead
        // of DespawnProp.
        EnvSpawnDic.Instance.RangeClearingProp(go);
    }
    
    public void IndependentPropLogic(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // Unlike the recycle methods, this leaves _listProp unchanged.
        EnvSpawnDic.Instance.IndependentProp(go);
    }

    public List<EnvSpawnDic_PRS> GetProp_PRS(string propName)
    {
        return EnvSpawnDic.Instance.GetProp_PRS(propName);
    }

    public void PropRecycleLogic_Name(string propName)
    {
        List<GameObject> propGoList = new List<GameObject>();
        for (int i = 0; i < _listProp.Count; i++)
        {
            // Names are compared exactly, so the spawned name must equal propName.
            if (_listProp[i].name.Equals(propName))
            {
                propGoList.Add(_listProp[i]);
            }
        }

        for (int i = propGoList.Count - 1; i >= 0; i--)
        {
            if (_listProp.Contains(propGoList[i]))
            {
                _listProp.Remove(propGoList[i]);
            }
        }
        
        // All props with that name are dropped from tracking before the pool despawns them by
        // name.
        EnvSpawnDic.Instance.DespawnProp_Name(propName);
    }

    public void PropRecycleLogic_GameObject(GameObject go)
    {
        if (_listProp.Contains(go))
        {
            _listProp.Remove(go);
        }
        
        EnvSpawnDic.Instance.DespawnProp_GameObject(go);
    }

    private void CreateUnitPath_Road(string name, string path, string baseData,
        Vector3 pos, Vector3 rotation, Vector3 scale, Transform relativeTf)
    {
        Transform _transformRoad = EnvSpawnDic.Instance.SpawnRoad(name, path, true, 1);

        //连带父关系
        Transform historyTf = _transformRoad.parent;
        _transformRoad.SetParent(relativeTf);

        _transformRoad.localPosition = pos;
        _transformRoad.localEulerAngles = rotation;
        _transformRoad.localScale = scale;
        
        _transformRoad.SetParent(historyTf);

        // Each road prefab needs a child at Point/EndPoint, or endPointTf is null and the next
        // line throws.
        Transform endPointTf = _transformRoad.Find(EnvSectionGlobalData.RoadEndPoint);
        _recordEndRoadPosition = endPointTf.position;
        _recordEndRoadRotation = endPointTf.eulerAngles;
        
        
        var _nodeBase = _transformRoad.gameObject.GetComponent<EnvNodeBase>();
        _nodeBase.BaseData = baseData;
        _nodeBase.InitIt();
        _nodeBase.InitItValue(_transformRoad.position, _transformRoad.eulerAngles,
            _transformRoad.localScale);
        
        // Enqueued only once it is fully placed and initialised.
        _queueRoad.Enqueue(_transformRoad.gameObject);
        
        // The indices advance only here, so an entry whose first item is not a road is read again
        // by the next NextRoad.
        UpRoadUnitList();
    }

    public void RecycleRoad(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // Does not touch _queueRoad; callers dequeue the road before passing it in.
        EnvSpawnDic.Instance.DespawnRoad(go);
    }

    public void SetRoadCycleFinish()
    {
        // Read by UpLevelList at the end of a road in a mode-1 level, which then advances the
        // level and clears the flag.
        _isCycleFinish = true;
    }
    
    #region 数据更新
    //处理关卡数据
    private void UpLevelList()
    {
        // Advances while the current level is not the last. With 4 entries, indices 0 to 2 move on
        // normally, and index 3 jumps back to 1, so entry 0 plays only on the first pass.
        if (_curLevelList < _envSectionDataBase.GetLevelSceneCount() - 1)
        {
            //重复 or 循环
            switch (_envSectionDataBase.GetRoadMode(_curLevelList))
            {
                // Mode 0 moves straight to the next level and drops any cycle state. Any mode
                // other than 0 or 1 leaves the level unchanged, so its road list repeats.
                case 0:
                {
                    _curLevelList++;
                    
                    _cycleList = string.Empty;
                    _cycleListId = 0;
                    _isCycleFinish = false;
                    break;
                }
                case 1:
                {
                    //是否切换当前循环参数
                    if (_isCycleFinish)
                    {
                        _curLevelList++;
                        
                        _cycleList = string.Empty;
                        _cycleListId = 0;
                        _isCycleFinish = false;
                    }
                    else//同地点更换道路模式
                    {
                        // Loads the chain entry at _cycleListId as the new cycle list. From then
                        // on UpRoadIDList takes the cycle branch until SetRoadCycleFinish is
                        // called.
                        _cycleList = _envSectionDataBase.GetChainRoad(_curLevelList, ref _cycleListId);
                    }
                    break;
                }
            }
        }
        else
        {
            //关卡结尾数据改变
            //后面一直是循环数据
            _curLevelList = 1;
        }
    }
    
    //处理道路ID数据
    private void UpRoadIDList()
    {
        if (_cycleList != string.Empty) //读取是否有循环列表(即是否有循环道路数据)
        {
            // Cycles the chain index and wraps it. With 3 chain entries it goes 0, 1, 2, 0.
            if (_cycleListId < _envSectionDataBase.GetChainRoadCount(_curLevelList)- 1)
            {
                _cycleListId++;
            }
            else
            {
                _cycleListId = 0;
            }
            // In the cycle branch the road index stays 0, so each road uses the first unit key of
            // its chain entry's DList.
            _curRoadIdList = 0;
            
            // Called on every road while cycling, so the next chain entry, or a finished cycle, is
            // picked up right away.
            UpLevelList();
        }
        else
        {
            // Without a cycle list, every element of the road's pDList() is played in turn, and
            // the level advances only after the last one.
            if (_curRoadIdList < _envSectionDataBase.GetRoadIdListCount(_curLevelList) - 1)
            {
                _curRoadIdList++;
            }
            else
            {
                _curRoadIdList = 0;
                UpLevelList();
            }
        }
    }
    
    //统一处理下一条道路结束的相关数字
    //1.道路的总数量
    //2.关卡的步长
    private void UpRoadUnitList()
    {
        // Runs once per road created, from CreateUnitPath_Road.
        UpRoadIDList();
    }
    
    #endregion
}
