/*
 * Forwards every call one to one to a protected EnvSectionLogicBase, mapping the public names onto
 * the base's Road and Prop method names. The methods are virtual, so a derived class can replace
 * or extend single steps while the rest keep forwarding.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvSectionLogic
{
    /// <summary>
    /// Must be assigned before any method here runs, since each method dereferences it without a
    /// null check.
    /// </summary>
    protected EnvSectionLogicBase SLogicBase;
    
    /// <summary>
    /// Runs the full reset on the base and spawns its first roads, so it has to come before the
    /// other calls.
    /// </summary>
    public virtual void InitLevel(int level, int baseData, Vector3 pos)
    {
        SLogicBase.InitLevel(level, baseData, pos);
    }

    public virtual void UpdateLogic(Vector3 pos, int state, float speed)
    {
        SLogicBase.UpdateLogic(pos, state, speed);
    }

    public virtual void NextRoad()
    {
        SLogicBase.RoadLogic_NextRoad();
    }

    public virtual void BranchRoad(Vector3 pos)
    {
        SLogicBase.RoadLogic_BranchRoad(pos);
    }
    
    public virtual void CustomBranchRoad(Vector3 pos, int baseData)
    {
        SLogicBase.RoadLogic_CustomBranchRoad(pos, baseData);
    }
    
    public virtual void StealthSectionProp(Vector3 pos, Vector3 rot, string baseData)
    {
        SLogicBase.PropLogic_StealthSectionProp(pos, rot, baseData);
    }
    
    public virtual Transform CreatePropLogic(string index, string baseData, 
        Vector3 pos, Vector3 rotation, Vector3 scale)
    {
        return SLogicBase.RoadLogic_CreateProp(index, baseData, pos, 
            rotation, scale);
    }

    public virtual void PropRecycleLogic(GameObject go)
    {
        SLogicBase.RecyclePropLogic(go);
    }
    
    public virtual void IndependentPropLogic(GameObject go)
    {
        SLogicBase.IndependentPropLogic(go);
    }
    
    public virtual List<EnvSpawnDic_PRS> GetProp_PRS(string propName)
    {
        return SLogicBase.GetProp_PRS(propName);
    }

    
    public virtual void PropRecycleLogic_Name(string propName)
    {
        SLogicBase.PropRecycleLogic_Name(propName);
    }
    
    public virtual void PropRecycleLogic_GameObject(GameObject go)
    {
        SLogicBase.PropRecycleLogic_GameObject(go);
    }

    public virtual void ClearRangeProps(Vector3 pos, float dis)
    {
        SLogicBase.ClearRangeProps(pos, dis);
    }
    
    public virtual void ResetRangeProps(Vector3 pos, float dis)
    {
        SLogicBase.ResetRangeProps(pos, dis);
    }
    
    public virtual void HideIt()
    {
        SLogicBase.HideIt();
    }

    public virtual void SetRoadCycleFinish()
    {
        SLogicBase.SetRoadCycleFinish();
    }
}
