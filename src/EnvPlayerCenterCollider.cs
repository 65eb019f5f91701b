/*
 * Base component whose virtual hooks for prop data, obstacle hits and death all do nothing, so
 * subclasses override only the hooks they need.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvPlayerCenterCollider : MonoBehaviour
{
    public virtual void GetPropTypeData(EnvPropType type, string baseData, Vector3 pos, Vector3 rot)
    {
    }

    public virtual void GetPropTypeDataObject(EnvPropType type, string baseData, List<Vector3> listV3)
    {        
    }

    public virtual void GetPropTypeDataClass(EnvPropType type, string baseData, List<PointClass> listPointData)
    {
    }

    public virtual void ObstacleHurt(string value)
    {
    }

    public virtual void DeathHurt()
    {
    }
}
