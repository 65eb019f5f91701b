/*
 * Takes point-list prop data and passes it on only for waypoint groups, handing the points to the
 * EnvNodeBase on the assigned controlled parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvObstaclePropCenter : EnvPlayerCenterCollider
{
    public Transform tfControllParent;

    public override void GetPropTypeDataClass(EnvPropType type, string baseData, List<PointClass> listPointData)
    {        
        switch (type)
        {
            case EnvPropType.WaypointGroup:                
                {
                    // Without a parent or an EnvNodeBase on it, the waypoints are silently
                    // dropped.
                    if (tfControllParent != null && tfControllParent.GetComponent<EnvNodeBase>() != null)
                        tfControllParent.GetComponent<EnvNodeBase>().SetWaypointList(listPointData);
                }                
                break;
        }
    }
}
