/*
 * Data holder for a point: position and rotation lists, action names, local position and rotation,
 * and mark values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointClass
{
    public List<Vector3> posList;
    public List<Vector3> rotList;
    public List<string> actionList;
    public Vector3 localPos;
    public Vector3 localRot;
    public int MarkPath;
    public float MarkDegree;
    public float MarkSpeed;
}
