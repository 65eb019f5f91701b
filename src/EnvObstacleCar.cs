/*
 * Drives an obstacle car. InitIt reads its speed and distance settings from the car table.
 * VisibleBegine decides which per-frame checks run and hangs nearby gold coins on hook points.
 * Update then moves the car, fires a one-shot distance trigger and snaps the car to the ground.
 * Movement follows a waypoint path chosen by SetWaypointList, where PointLogic advances a point
 * index on a timer and GetQuat supplies the heading. Hooked coins are recorded in _hookDistanceDic
 * so ReleaseIt and RangeClearingIt can recycle them.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PathCreation;


/// <summary>
/// 车(包含移动和触发)
/// </summary>
public class EnvObstacleCar : EnvObstacle {
    private bool _useFixedDistance;//是否使用固定距离
    private float _fixedTargetDis;//固定距离
    private float _fixedLocalDis;//固定movezone的localz
    public Transform HeaderCollider;//头部碰撞体
    private float _curSpeed;
    private bool _checkUseMove;

    public float DistanceTrigger;
    public Transform DistanceObj;

    //距离触发
    private bool _checkUseDistanceTrigger;
    private int _distanceTriggerState; //0-未激活,1-激活

    //落地
    private bool UseGround;
    private float YGroundOff;
    private bool _checkUseGround;
    private int _checkGroundState;
    const float CheckGroundDistance = 10f;

    //吸铁
    public List<Transform> HookPointList;
    const float HookDistance = 1f;
    bool UseHook = true;

    bool UseMove = true;
    bool UseDistanceTrigger = true;

    private bool _beginFlag;
    private float _distanceFromTarget;
    
    /// <summary>
    /// Maps each hook index to its hook transform when that hook took a coin in the last
    /// VisibleBegine; cleared at the start of VisibleBegine and read on release.
    /// </summary>
    private Dictionary<int,Transform> _hookDistanceDic=new Dictionary<int, Transform>();

    //路点寻路
    List<PointClass> _waypointList;

    /// <summary>
    /// Path-following state: the index into _pointPosList, the seconds spent on the current leg,
    /// and the leg length measured at the last point switch.
    /// </summary>
    private int _curPointId;
    private float _curPointTime;
    private List<Vector3> _pointPosList;
    /// <summary>
    /// Placement of the chosen path: each stored point p lands in the world at _pointQuat * p +
    /// _pointPosition.
    /// </summary>
    private Vector3 _pointPosition;
    private Quaternion _pointQuat;
    private int _pointCount;
    private float _pointDistance;
    /// <summary>
    /// Heading applied on every moving frame; after WaypointInit it is the starting local rotation
    /// until a path is set.
    /// </summary>
    private Quaternion _curQuaternion;

    private bool _usePointPath;
    private float _pointTime;

    

    public override void InitIt() {
        base.InitIt();
        _beginFlag = false;

        //id数据
        EnvCarIDData idData = EnvAssistResource.CarId[BaseData];
        _curSpeed = float.Parse(idData.Speed, CultureInfo.InvariantCulture);
        InitDistance = float.Parse(idData.InitDistance, CultureInfo.InvariantCulture);
        _useFixedDistance = int.Parse(idData.UseFixedDis) == 1 ? true : false;
        _fixedTargetDis = float.Parse(idData.FixedTargetDis, CultureInfo.InvariantCulture);
        _fixedLocalDis = float.Parse(idData.FixedLocalDis, CultureInfo.InvariantCulture);
        //通用设定
        if (HeaderCollider != null) {
            HeaderCollider.gameObject.SetActive(false);
        }
        if (DistanceObj != null) {
            DistanceObj.gameObject.SetActive(false);
        }

        WaypointInit(transform.localRotation);
    }

    public override void VisibleBegine() {
        base.VisibleBegine();

        _hookDistanceDic.Clear();

        //移动检测
        if (UseMove && Mathf.Abs(_curSpeed) > 1) {
            if (_useFixedDistance) {
                if (Mathf.Abs(_fixedTargetDis) < 1 || Mathf.Abs(_fixedLocalDis) < 1) {
                    _checkUseMove = false;
                }
                else {
                    _checkUseMove = true;
                    // In fixed-distance mode the car covers _fixedLocalDis in the time the target
                    // needs to cover _fixedTargetDis at TargetSpeed. Example: 20 / (100 / 10) = 2
                    // units per second.
                    _curSpeed = _fixedLocalDis / (_fixedTargetDis / TargetSpeed);
                }
            }
            else {
                _checkUseMove = true;
            }

            if (HeaderCollider != null) {
                HeaderCollider.gameObject.SetActive(true);
            }
        }
        else {
            _checkUseMove = false;
            if (HeaderCollider != null) {
                HeaderCollider.gameObject.SetActive(false);
            }
        }

        //距离触发检测
        if (Mathf.Abs(_curSpeed) > 1 && DistanceObj != null) {
            _checkUseDistanceTrigger = true;
            // Re-arms the one-shot trigger each time the car becomes visible.
            _distanceTriggerState = 0;
        }
        else {
            _checkUseDistanceTrigger = false;
        }

        //落地检测
        if (UseGround && Mathf.Abs(YGroundOff) > 0.1f) {
            _checkUseGround = true;
            _checkGroundState = 0;
        }
        else {
            _checkUseGround = false;
        }

        //hook检测
        if (UseHook && HookPointList != null) {
            for (int i = 0; i < HookPointList.Count; i++) {
                if (HookPointList[i] != null) {
                    // Searches a sphere of radius HookDistance around the hook, on the prop layer
                    // only.
                    Collider[] colliderArr = Physics.OverlapSphere(HookPointList[i].position, HookDistance, 1 << EnvSectionGlobalData.PropLayer);
                    if (colliderArr.Length > 0) {
                        for (int j = 0; j < colliderArr.Length; j++) {
                            EnvPropTrigger propTrigger = colliderArr[j].transform.GetComponent<EnvPropTrigger>();
                            if (propTrigger != null && propTrigger.TriggerParent != null) {
                                EnvNodeBase nodeBase = propTrigger.TriggerParent.GetComponent<EnvNodeBase>();
                                if (nodeBase != null && nodeBase.PropType == EnvPropType.GoldCoin) {
                                    // The first gold coin found is parented to the hook so it
                                    // rides with the car. The break limits each hook to one coin,
                                    // and each index is added at most once per pass after the
                                    // Clear above, so the Add cannot collide.
                                    nodeBase.transform.SetParent(HookPointList[i]);
                                    _hookDistanceDic.Add(i,HookPointList[i]);
                                    break;
                                }
                            }
                            
                        }
                    }
                }
            }
        }
        
        
        
        // Set last so that Update does nothing until the checks above are configured.
        _beginFlag = true;

    }


    public override void Update() {
        base.Update();

        if (_beginFlag) {
            //移动
            if (UseMove && _checkUseMove) {
                // Translate works in local space, so the car moves along its own forward axis, the
                // way the waypoint logic faces it. The rotation set afterwards takes effect from the
                // next frame.
                transform.Translate(Vector3.forward * _curSpeed * Time.deltaTime);
                transform.rotation = GetQuat();

                PointLogic(_curSpeed);
            }

            //触发
            if (UseDistanceTrigger && _checkUseDistanceTrigger && _distanceTriggerState == 0) {
                _distanceFromTarget = Vector3.Distance(transform.position, TargetPos);
                if (_distanceFromTarget < DistanceTrigger) {
                    _distanceTriggerState = 1;
                    DistanceTriggerAction();
                }
            }

            //落地
            if (UseGround && _checkUseGround && _checkGroundState == 0) {
                // Looks down as far as CheckGroundDistance. The new y is the hit object's
                // transform y, not the hit point, plus YGroundOff, and the snap happens only once
                // per visible cycle.
                RaycastHit[] hitRayArr = Physics.RaycastAll(transform.position, Vector3.down, CheckGroundDistance, 1 << EnvSectionGlobalData.GroundLayer);
                if (hitRayArr.Length > 0) {
                    _checkGroundState = 1;

                    Vector3 pos = transform.position;
                    pos.y = hitRayArr[0].transform.position.y + YGroundOff;

                    transform.position = pos;
                }
            }
        }
    }

    public void DistanceTriggerAction() {
        DistanceObj.gameObject.SetActive(true);
    }

    public override void ReleaseIt() {
        base.ReleaseIt();
        
        //对hook上的东西取消
        foreach (var kv in _hookDistanceDic) {
            // Only a hook with exactly one child is treated as carrying its coin, which is
            // returned to the pool.
            if (kv.Value.childCount == 1) {
                EnvSection.PropRecycle(kv.Value.GetChild(0).gameObject);
            }
        }
    }
    public override void RangeClearingIt() {
        base.RangeClearingIt();

        //对hook上的东西取消
        foreach (var kv in _hookDistanceDic) {
            if (kv.Value.childCount == 1) {
                EnvSection.PropRecycle(kv.Value.GetChild(0).gameObject);
            }
        }
    }

    //路点相关函数
    void WaypointInit(Quaternion quat) {
        _curPointId = 0;
        _curPointTime = 0;
        _pointPosList = new List<Vector3>();
        _pointCount = 0;
        _pointDistance = 0;

        _curQuaternion = quat;
        _usePointPath = false;
    }

    /// <summary>
    /// 外部方法:设置路点列表
    /// </summary>
    /// <param name="listPointData"></param>
    public override void SetWaypointList(List<PointClass> listPointData) {
        base.SetWaypointList(listPointData);

        _waypointList = listPointData;
        StartPoint();
    }

    void StartPoint() {
        // Picks the path whose first point, offset by localPos but not rotated, lies nearest the
        // car. Paths more than 1000 away never win, so path 0 is used when none is nearer.
        if (_waypointList.Count > 0) {
            float lastDis = 1000;
            int listPointID = 0;
            for (int i = 0; i < _waypointList.Count; i++) {
                float pointDis = Vector3.Distance(_waypointList[i].posList[0] + _waypointList[i].localPos, transform.position);

                if (lastDis > pointDis) {
                    listPointID = i;
                    lastDis = pointDis;
                }
            }

            _curPointId = 0;
            _curPointTime = 0;

            _pointPosList = _waypointList[listPointID].posList;
            _pointPosition = _waypointList[listPointID].localPos;
            _pointQuat = Quaternion.Euler(_waypointList[listPointID].localRot);

            _pointCount = _pointPosList.Count;
            _pointDistance = Vector3.Distance(_pointQuat * _pointPosList[_curPointId] + _pointPosition, transform.position);
            // The starting heading runs along the path's first segment, so a path needs at least
            // two points.
            _curQuaternion = Quaternion.LookRotation(_pointQuat * (_pointPosList[_curPointId + 1] - _pointPosList[_curPointId]));
            _usePointPath = true;
        }
    }
    void EndPoint() {
        // Runs once the index passes the last point. The car keeps heading along the final segment
        // and stops following the path; this needs at least two points.
        _curQuaternion = Quaternion.LookRotation(_pointQuat * (_pointPosList[_curPointId - 1] - _pointPosList[_curPointId - 2]));
        _usePointPath = false;
    }

    void PointLogic(float speed) {
        if (_usePointPath) {
            // The time to reach the next point is recomputed every frame from the distance fixed
            // at the last switch. Example: 12 units at speed 6 (or -6) gives 2 s.
            _pointTime = _pointDistance / Mathf.Abs(speed);

            _curPointTime += Time.deltaTime;

            // Switches 0.03 s early to absorb frame steps. On each switch, the next leg is
            // measured from the car's actual position and the heading is aimed straight at that
            // point.
            if (_curPointTime >= _pointTime - 0.03f) {
                _curPointTime = 0;
                _curPointId++;

                if (_curPointId >= _pointCount) {
                    EndPoint();
                }
                else {
                    _pointDistance = Vector3.Distance(_pointQuat * _pointPosList[_curPointId] + _pointPosition, transform.position);
                    _curQuaternion = Quaternion.LookRotation(_pointQuat * _pointPosList[_curPointId] + _pointPosition - transform.position);
                }
            }
        }


    }

    Quaternion GetQuat() {
        return _curQuaternion;
    }
}
