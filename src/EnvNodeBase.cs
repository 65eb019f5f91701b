/*
 * Base component for environment nodes. It holds the table key BaseData, the placement transform
 * and the target state pushed to it each update, and declares empty virtual hooks for subclasses.
 * InitItValue records a placement, and ResetItValue restores it and reinitializes through the
 * virtual InitIt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvNodeBase : MonoBehaviour
{
    public string BaseData = "0";
    public string DefaultData = string.Empty;
    public string ClearAfterData = string.Empty;
    public EnvPropType PropType;
    public Vector3 ClearAfterPos = Vector3.zero;

    public bool ClearOut = false;
    public bool ResetTheData = false;

    protected Vector3 TargetPos;
    protected int TargetState;
    protected float TargetSpeed;

    protected Vector3 InitValuePosition;
    protected Vector3 InitValueRotation;
    protected Vector3 InitValueScale;

    public virtual void InitIt()
    {
        // A non-empty DefaultData replaces BaseData on each init, before subclasses use BaseData
        // as a lookup key.
        if (!DefaultData.Equals(String.Empty))
        {
            BaseData = DefaultData;
        }

        TargetPos = Vector3.zero;
        TargetState = 0;
        TargetSpeed = 0.0f;
    }

    public virtual void InitItValue(Vector3 position, Vector3 rotation, Vector3 scale)
    {
        InitValuePosition = position;
        InitValueRotation = rotation;
        InitValueScale = scale;
    }

    public virtual void ResetItValue()
    {
        transform.position = InitValuePosition;
        transform.eulerAngles = InitValueRotation;
        transform.localScale = InitValueScale;
        // InitIt runs after the transform is restored, so overrides see the original placement.
        InitIt();
    }

    public virtual void VisibleBegine()
    {
    }

    public virtual void UpdateLogic(Vector3 targetPos, int targetState, float targetSpeed)
    {
        // These values feed the distance and speed checks in the subclasses.
        TargetPos = targetPos;
        TargetState = targetState;
        TargetSpeed = targetSpeed;
    }

    public virtual void GetIt()
    {
    }

    public virtual void HitIt(string value)
    {
    }

    public virtual void GeneratorProp()
    {
    }

    public virtual void ReleaseIt()
    {
    }

    public virtual void RangeClearingIt()
    {
    }


    /// <summary>
    /// The default returns null, not an empty list.
    /// </summary>
    public virtual List<PointClass> GetWaypointList()
    {
        return null;
    }

    public virtual void SetWaypointList(List<PointClass> listPointData)
    {
    }

    public virtual List<Vector3> GetPointList()
    {
        return null;
    }


    public virtual void RayIt()
    {
    }

    public virtual void HandIn()
    {
    }

    public virtual void HandOut()
    {
    }
}
