/*
 * Routes environment-section work to one of three section-logic singletons, chosen by the current
 * mode, and runs timed transfers between them. ShowIt resets all state into Common mode without
 * playing, PlayIt lets Update forward the IEnvSection's position, state and speed each frame, and
 * HideIt detaches and hides every logic. TransferSpaceStart saves the Common position and switches
 * to Space or Subway according to _transforCount; about 0.1 s later Update calls TransferSpaceEnd,
 * which advances that counter. TransferRealWorld returns to Common, and its timed end resets the
 * counter and hides the other two logics.
 */
using UnityEngine;

public class EnvSectionManager : MonoBehaviour
{
    /// <summary>
    /// Null until CreateIt runs on some component; this getter never creates one itself.
    /// </summary>
    public static EnvSectionManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Registers this component as the shared instance; a later call on another component replaces
    /// it.
    /// </summary>
    public void CreateIt()
    {
        _instance = this;
    }

    /// <summary>
    /// Does nothing until PlayIt has run and a section source is set. Deform logic runs after the
    /// mode's logic each frame. Each transfer timer counts up only while its flag is set; once past
    /// its 0.1 s limit it resets, clears the flag and fires the end step once, which at 60 frames
    /// per second takes roughly six or seven frames.
    /// </summary>
    private void Update()
    {
        if (!this._isPlay)
        {
            return;
        }
        if (this._iEnvSection == null)
        {
            return;
        }
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.UpdateLogic(this._iEnvSection.EnvSectionPosition(), this._iEnvSection.EnvSectionState(), this._iEnvSection.EnvSectionSpeed());
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.UpdateLogic(this._iEnvSection.EnvSectionPosition(), this._iEnvSection.EnvSectionState(), this._iEnvSection.EnvSectionSpeed());
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.UpdateLogic(this._iEnvSection.EnvSectionPosition(), this._iEnvSection.EnvSectionState(), this._iEnvSection.EnvSectionSpeed());
                break;
        }
        ShaderDeformManager.ScriptLogic(this._iEnvSection.EnvSectionState());
        if (this._useSpace)
        {
            this._curSpaceTime += Time.deltaTime;
            if (this._curSpaceTime > this._maxSpaceTime)
            {
                this._curSpaceTime = 0f;
                this._useSpace = false;
                this.TransferSpaceEnd();
            }
        }
        if (this._useRealWorld)
        {
            this._curRealWorldTime += Time.deltaTime;
            if (this._curRealWorldTime > this._maxRealWorldTime)
            {
                this._curRealWorldTime = 0f;
                this._useRealWorld = false;
                this.TransferReadWorldEnd();
            }
        }
    }
    
    /// <summary>
    /// Starts a level in Common mode but leaves playback off, so Update stays idle until PlayIt.
    /// Clearing _iEnvSectionPosition to zero blocks TransferRealWorld until a space transfer has
    /// saved a position, and _transforCount 1 makes the first TransferSpaceStart pick Space. Common
    /// logic uses offset index 0, while transfers use the later indices.
    /// </summary>
    public void ShowIt(IEnvSection iEnvSection, int level)
    {
        this._isPlay = false;
        this._useSpace = false;
        this._useRealWorld = false;
        this._iEnvSection = iEnvSection;
        this._sectionMode = SectionMode.Common;
        this._curSpaceTime = 0f;
        this._curRealWorldTime = 0f;
        this._transforCount = 1;
        this._iEnvSectionPosition = Vector3.zero;
        EnvSectionShareData.GetInstance().InitShareData();
        ShaderDeformManager.InitData(level, EnvAssistResource.MaterialList);
        CommonSectionLogic.Instance.InitLevel(level, 0, EnvSectionGlobalData.SectionOffsetPosition[0]);
    }

    /// <summary>
    /// Swaps the section source without resetting mode, timers or counters.
    /// </summary>
    public void UpShowIt(IEnvSection iEnvSection)
    {
        this._iEnvSection = iEnvSection;
    }

    /// <summary>
    /// Clearing the source and the play flag stops Update; all three logics are hidden regardless
    /// of the current mode.
    /// </summary>
    public void HideIt()
    {
        this._iEnvSection = null;
        this._isPlay = false;
        CommonSectionLogic.Instance.HideIt();
        SpaceSectionLogic.Instance.HideIt();
        SubwaySectionLogic.Instance.HideIt();
        ShaderDeformManager.ResetData();
    }

    public void PlayIt()
    {
        this._isPlay = true;
    }

    public void StopIt()
    {
        this._isPlay = false;
    }

    /// <summary>
    /// This and each dispatcher below forward only to the logic of the current mode; the other two
    /// logics are not touched.
    /// </summary>
    public void CreateRoad()
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.NextRoad();
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.NextRoad();
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.NextRoad();
                break;
        }
    }

    /// <summary>
    /// Returns null only if _sectionMode holds a value outside the three enum members.
    /// </summary>
    public Transform CreatePropSection(string index, string baseData, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                return CommonSectionLogic.Instance.CreatePropLogic(index, baseData, pos, rot, scale);

            case SectionMode.Space:
                return SpaceSectionLogic.Instance.CreatePropLogic(index, baseData, pos, rot, scale);

            case SectionMode.Subway:
                return SubwaySectionLogic.Instance.CreatePropLogic(index, baseData, pos, rot, scale);
        }
        return null;
    }

    public void PropRecycleSection(GameObject go)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.PropRecycleLogic(go);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.PropRecycleLogic(go);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.PropRecycleLogic(go);
                break;
        }
    }

    public void IndependentPropSection(GameObject go)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.IndependentPropLogic(go);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.IndependentPropLogic(go);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.IndependentPropLogic(go);
                break;
        }
    }

    public System.Collections.Generic.List<EnvSpawnDic_PRS> GetProp_PRS(string propName)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                return CommonSectionLogic.Instance.GetProp_PRS(propName);

            case SectionMode.Space:
                return SpaceSectionLogic.Instance.GetProp_PRS(propName);

            case SectionMode.Subway:
                return SubwaySectionLogic.Instance.GetProp_PRS(propName);
        }
        return null;
    }

    public void PropRecycleLogic_Name(string propName)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.PropRecycleLogic_Name(propName);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.PropRecycleLogic_Name(propName);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.PropRecycleLogic_Name(propName);
                break;
        }
    }

    public void PropRecycleLogic_GameObject(GameObject go)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.PropRecycleLogic_GameObject(go);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.PropRecycleLogic_GameObject(go);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.PropRecycleLogic_GameObject(go);
                break;
        }
    }

    public void ClearRangePropSection(Vector3 pos, float dis)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.ClearRangeProps(pos, dis);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.ClearRangeProps(pos, dis);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.ClearRangeProps(pos, dis);
                break;
        }
    }

    public void ResetRangePropSection(Vector3 pos, float dis)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.ResetRangeProps(pos, dis);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.ResetRangeProps(pos, dis);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.ResetRangeProps(pos, dis);
                break;
        }
    }

    public void BreakCycleSection()
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.SetRoadCycleFinish();
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.SetRoadCycleFinish();
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.SetRoadCycleFinish();
                break;
        }
    }

    /// <summary>
    /// Returns to Common using the position saved by TransferSpaceStart. It does nothing when no
    /// position is saved (zero vector) or there is no source, and in that case _useRealWorld stays
    /// false, so no end step follows. Otherwise Update runs TransferReadWorldEnd after the 0.1 s
    /// timer.
    /// </summary>
    public void TransferRealWorld()
    {
        this._useRealWorld = false;
        if (this._iEnvSectionPosition.Equals(Vector3.zero))
        {
            return;
        }
        if (this._iEnvSection == null)
        {
            return;
        }
        this._sectionMode = SectionMode.Common;
        this._iEnvSection.EnvSectionRealWordStart(this._iEnvSectionPosition);
        this._useRealWorld = true;
    }

    /// <summary>
    /// Resets the counter so the next space transfer picks Space again, then hides Space and Subway
    /// and leaves Common active. It is public, so it can also run directly without the timer.
    /// </summary>
    public void TransferReadWorldEnd()
    {
        this._transforCount = 1;
        if (this._iEnvSection != null)
        {
            this._iEnvSection.EnvSectionRealWordEnd(this._iEnvSectionPosition);
        }
        SpaceSectionLogic.Instance.HideIt();
        SubwaySectionLogic.Instance.HideIt();
    }

    /// <summary>
    /// Captures the Common position only when leaving Common, so a transfer started from Space or
    /// Subway keeps the earlier saved position. The source receives offset _transforCount. Counter
    /// 1 enters Space and 2 enters Subway; any other value changes no mode but still starts the
    /// timer. Example: the first call after ShowIt uses offset 1 and enters Space.
    /// </summary>
    public void TransferSpaceStart(int baseData)
    {
        this._useSpace = false;
        if (this._iEnvSection == null)
        {
            return;
        }
        if (this._sectionMode == SectionMode.Common)
        {
            this._iEnvSectionPosition = this._iEnvSection.EnvSectionPosition();
        }
        this._iEnvSection.EnvSectionSpaceStart(EnvSectionGlobalData.SectionOffsetPosition[this._transforCount], baseData);
        int a = 2;
        switch (this._transforCount)
        {
            case 1:
                this._sectionMode = SectionMode.Space;
                SpaceSectionLogic.Instance.InitLevel(0, baseData, EnvSectionGlobalData.SectionOffsetPosition[this._transforCount]);
                if (a == 2)
                {
                    SpaceSectionLogic.Instance.NextRoad();
                }
                break;

            case 2:
                this._sectionMode = SectionMode.Subway;
                SubwaySectionLogic.Instance.InitLevel(0, baseData, EnvSectionGlobalData.SectionOffsetPosition[this._transforCount]);
                if (a == 2)
                {
                    SubwaySectionLogic.Instance.NextRoad();
                }
                break;
        }
        this._useSpace = true;
    }

    /// <summary>
    /// Advances the counter and wraps it to 1 once it reaches the offset list's Count, so index 0,
    /// the Common offset, is never used for a transfer. Example with three offsets: 1 becomes 2,
    /// then 2 becomes 3, which wraps to 1. It then hides the logic the new counter will enter next:
    /// Space for 1, Subway for 2.
    /// </summary>
    private void TransferSpaceEnd()
    {
        if (this._iEnvSection != null)
        {
            this._iEnvSection.EnvSectionSpaceEnd(EnvSectionGlobalData.SectionOffsetPosition[this._transforCount]);
        }
        this._transforCount++;
        if (this._transforCount >= EnvSectionGlobalData.SectionOffsetPosition.Count)
        {
            this._transforCount = 1;
        }
        switch (this._transforCount)
        {
            case 1:
                SpaceSectionLogic.Instance.HideIt();
                break;

            case 2:
                SubwaySectionLogic.Instance.HideIt();
                break;
        }
    }

    public void SideLeftSection(Vector3 pos)
    {
    }

    public void SideRightSection(Vector3 pos)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.BranchRoad(pos);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.BranchRoad(pos);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.BranchRoad(pos);
                break;
        }
    }

    public void SideBranchSection(Vector3 pos, int baseData)
    {
        switch (this._sectionMode)
        {
            case SectionMode.Common:
                CommonSectionLogic.Instance.CustomBranchRoad(pos, baseData);
                break;

            case SectionMode.Space:
                SpaceSectionLogic.Instance.CustomBranchRoad(pos, baseData);
                break;

            case SectionMode.Subway:
                SubwaySectionLogic.Instance.CustomBranchRoad(pos, baseData);
                break;
        }
    }

    /// <summary>
    /// Acts only when bit 6 of the source's state is set: state 64 (binary 1000000) or 65 passes,
    /// but 63 does not.
    /// </summary>
    public void CreateStealthSection(Vector3 pos, Vector3 rot, string baseData)
    {
        if ((this._iEnvSection != null) && (((this._iEnvSection.EnvSectionState() >> 6) & 1) == 1))
        {
            switch (this._sectionMode)
            {
                case SectionMode.Common:
                    CommonSectionLogic.Instance.StealthSectionProp(pos, rot, baseData);
                    break;

                case SectionMode.Space:
                    SpaceSectionLogic.Instance.StealthSectionProp(pos, rot, baseData);
                    break;

                case SectionMode.Subway:
                    SubwaySectionLogic.Instance.StealthSectionProp(pos, rot, baseData);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Selects which logic singleton receives the per-frame update and every dispatch call.
    /// </summary>
    private enum SectionMode
    {
        Common,
        Space,
        Subway
    }

    private static EnvSectionManager _instance = null;
    private bool _isPlay;
    private IEnvSection _iEnvSection;
    private SectionMode _sectionMode;
    /// <summary>
    /// Offset index for the next space transfer; TransferSpaceEnd and TransferReadWorldEnd reset it
    /// to 1.
    /// </summary>
    private int _transforCount;
    private bool _useSpace;
    private bool _useRealWorld;
    private float _curSpaceTime;
    private float _curRealWorldTime;
    /// <summary>
    /// Position captured when leaving Common; zero means nothing is saved.
    /// </summary>
    private Vector3 _iEnvSectionPosition;
    /// <summary>
    /// Seconds each transfer waits in Update before its end step runs.
    /// </summary>
    private readonly float _maxSpaceTime = 0.1f;
    private readonly float _maxRealWorldTime = 0.1f;
}
