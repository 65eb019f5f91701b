/*
 * Builds point records from the waypoint group keyed by BaseData, anchoring each one at this
 * prop's world position and rotation, and recycles the prop when it is picked up if it is
 * single-use.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EnvPropWaypointGroup : EnvItemBase
{
    public override void GetIt()
    {
        base.GetIt();

        if (UseOneTime == true)
            EnvSection.PropRecycle(this.gameObject);
    }

    public override List<PointClass> GetWaypointList()
    {
        List<PointClass> lstData = new List<PointClass>();

        // An unknown key returns null rather than an empty list, so callers must check for null.
        if (EnvAssistResource.WaypointGroup.ContainsKey(BaseData))
        {
            WayPointGroupData wp = EnvAssistResource.WaypointGroup[BaseData];

            foreach (WayPointIDData item in wp.Data)
            {
                PointClass pointData = new PointClass();

                pointData.posList = item.GetPosV3List();
                pointData.rotList = item.GetRotV3List();
                pointData.actionList = item.GetPosActionList();

                // Int32.Parse throws on a non-numeric MarkPath; the floats are parsed with the
                // invariant culture, so "1.5" reads as 1.5 in any locale.
                pointData.MarkPath = System.Int32.Parse(item.MarkPath);
                pointData.MarkDegree = float.Parse(item.MarkDegree, CultureInfo.InvariantCulture);
                pointData.MarkSpeed = float.Parse(item.MarkSpeed, CultureInfo.InvariantCulture);

                pointData.localPos = this.transform.position;
                pointData.localRot = this.transform.eulerAngles;

                lstData.Add(pointData);
            }

            return lstData;
        }
        return null;
    }
}
