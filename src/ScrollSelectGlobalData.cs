using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared slots of the scroll-select carousel. Slot 0 is the front, shown at ScaleMax; the others
/// go round a ring behind it at ScaleMin, one slot for each target.
/// </summary>
public class ScrollSelectGlobalData
{
    public static Vector3 ScaleMax = new Vector3(1f, 1f, 1f);
    public static Vector3 ScaleMin = new Vector3(0.7f, 0.7f, 0.7f);

    public static List<Vector3> RolePositionList = new List<Vector3>()
    {
        new Vector3(0f, 0f, 0f),
        new Vector3(2.5f, 0f, 1f),
        new Vector3(1.5f, 0f, 3f),
        new Vector3(-1.5f, 0f, 3f),
        new Vector3(-2.5f, 0f, 1f)
    };
}
