/*
 * Drives a scripted goalkeeper through a looping list of motion steps read from EnvAssistResource
 * by BaseData. InitIt loads the list and the first step. VisibleBegine starts that step's
 * animation and, for path modes, looks up the nearest path. Update runs the current step until its
 * time runs out, then loads the next, wrapping at the end. When AiControl is 1 it also watches for
 * a nearby ball prop and pounces, and StrikeIt or FailState end the routine with a final
 * animation. Step times and speeds are scaled by the shared ModeSpeed.
 */
using System.Collections.Generic;
using UnityEngine;
using PathCreation;


public class EnvAiGoalkeeper2 : EnvAiBase
{
    public Animator animator;
    /// <summary>
    /// Gates Update; it is set in VisibleBegine and cleared after a pounce, StrikeIt or FailState,
    /// so the routine stays stopped until VisibleBegine runs again.
    /// </summary>
    private bool _beginIt;


    #region 索引分类

    // 控制器
    private int motionCurIndex;
    private int motionMaxCount;
    /// <summary>
    /// This and the next four fields hold the current step, copied from motionList whenever the
    /// index changes, with Time and Speed already scaled by ModeSpeed.
    /// </summary>
    private string motionAniName;
    private float motionCurTime;
    private float motionTime;
    /// <summary>
    /// 0 moves along motionDirection in local space; 1000 follows the path found in VisibleBegine.
    /// </summary>
    private int motionCtlMode;
    private Vector3 motionDirection;
    private float motionSpeed;
    private List<MotionCommandIDDataExtent> motionList = new List<MotionCommandIDDataExtent>();

    //扩展控制器
    private PathCreator pathCreator;
    private float PathDetectionDistance = 1.0f;
    private float PathDistanceTravelled;
    public float AiDistance = 3.0f;
    /// <summary>
    /// When AiControl is 1, Update runs the ball check; AiSuccess is the threshold the pounce roll
    /// is compared against.
    /// </summary>
    private int AiControl;
    private int AiSuccess;

    #endregion


    public override void InitIt()
    {
        base.InitIt();
        _beginIt = false;
        if (animator != null)
        {
            animator.SetTrigger("Idle");
        }

        // BaseData may already have been replaced by DefaultData in EnvNodeBase.InitIt. The list
        // needs at least one step, since step 0 is read directly below.
        motionList = EnvAssistResource.MotionCommandIdEx[BaseData];
        // Both values are stored as text and parsed here, so a non-numeric entry makes int.Parse
        // throw.
        AiControl = int.Parse(EnvAssistResource.MotionCommandId[BaseData].AiControl);
        AiSuccess = int.Parse(EnvAssistResource.MotionCommandId[BaseData].AiSuccess);
        motionCurIndex = 0;
        motionMaxCount = motionList.Count;
        motionCurTime = 0.0f;
        // With ModeSpeed 2, a step with Time 4 and Speed 3 lasts 2 seconds at speed 6, and the
        // animator plays twice as fast.
        motionTime = motionList[0].Time / UICtlShareData.GetInstance().ModeSpeed;
        motionCtlMode = motionList[0].CtlMode;
        motionDirection = motionList[0].Direction;
        motionAniName = motionList[0].AniName;
        motionSpeed = motionList[0].Speed * UICtlShareData.GetInstance().ModeSpeed;
        animator.speed = UICtlShareData.GetInstance().ModeSpeed;
        // Path distance is reset only here, so it carries over between path steps within one run.
        PathDistanceTravelled = 0.0f;
    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        if (animator != null)
        {
            animator.SetTrigger(motionAniName);
        }

        // Mode 0 needs no setup. The path search looks only at the first step's mode, so a later
        // path step has a path only if the first step's mode was 1000 or more.
        if (motionCtlMode == 0)
        {
        }
        else if (motionCtlMode >= 1000)
        {
            // Same nearest-node search as EnvAiGoalkeeper, but with a 1 unit query radius and a 5
            // unit cutoff on node distance.
            float distanceMin = 5.0f;
            pathCreator = null;
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, PathDetectionDistance, 1 << EnvSectionGlobalData.PathLayer);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                EnvPathTrigger triggerNodeOne = hitColliders[i].GetComponent<EnvPathTrigger>();
                if (triggerNodeOne != null && triggerNodeOne.TriggerParent)
                {
                    EnvNodeBase baseNodeTemp = triggerNodeOne.TriggerParent.GetComponent<EnvNodeBase>();
                    if (baseNodeTemp != null && baseNodeTemp.PropType == EnvPropType.Path)
                    {
                        Vector3 pathPos = baseNodeTemp.transform.position;
                        float distanceTemp = Vector3.Distance(pathPos, transform.position);
                        if (distanceTemp < distanceMin)
                        {
                            distanceMin = distanceTemp;
                            EnvPathBase envPathBase =
                                triggerNodeOne.TriggerParent.GetComponent<EnvPathBase>();
                            pathCreator = envPathBase.pathCreator;
                        }
                    }
                }
            }
        }

        _beginIt = true;
    }

    public void StrikeIt(Vector3 velocity)
    {
        // Acts only while the routine runs; afterwards _beginIt is false, so repeated hits do
        // nothing.
        if (_beginIt)
        {
            Vector3 newDir = Vector3.ProjectOnPlane(velocity.normalized, Vector3.up);
            //计算和z轴的夹角
            var newAngle = Vector3.Angle(newDir, Vector3.forward);
            //计算旋转朝向
            var newMasterSign = Vector3.Dot(Vector3.up, Vector3.Cross(newDir, Vector3.forward)) < 0 ? -1 : 1;
            // Worked case: velocity (1,0,0) gives an angle of 90 and a cross product of (0,-1,0),
            // so the sign is -1 and the yaw drops by 90 degrees.
            transform.localEulerAngles += new Vector3(0, newAngle * newMasterSign, 0);
            if (animator != null)
            {
                animator.SetTrigger("Die");
            }
        }

        _beginIt = false;
    }

    /// <summary>
    /// Refreshes the current step's time and speed from the mode speed.
    /// </summary>
    public void UpDateAniSpeed()
    {
        // motionCurTime is kept, so time already spent in the step counts against the new length.
        motionTime = motionList[motionCurIndex].Time / UICtlShareData.GetInstance().ModeSpeed;
        motionSpeed = motionList[motionCurIndex].Speed * UICtlShareData.GetInstance().ModeSpeed;
        animator.speed = UICtlShareData.GetInstance().ModeSpeed;
    }

    public void FailState()
    {
        if (_beginIt)
        {
            if (animator != null)
            {
                animator.SetTrigger("Fail");
            }
        }

        _beginIt = false;
    }

    public override void Update()
    {
        base.Update();
        if (_beginIt)
        {
            if (motionCtlMode == 0)
            {
                // Translate moves in the prop's own space, so motionDirection is relative to its
                // facing.
                motionCurTime += Time.deltaTime;
                if (motionCurTime < motionTime)
                {
                    if (motionDirection != Vector3.zero)
                    {
                        transform.Translate(motionDirection * motionSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    // Step ended: time past motionTime is dropped, the index wraps to 0 after the
                    // last step, and the next step is loaded with ModeSpeed scaling.
                    motionCurTime = 0.0f;
                    motionCurIndex++;
                    if (motionCurIndex >= motionMaxCount)
                    {
                        motionCurIndex = 0;
                    }

                    motionTime = motionList[motionCurIndex].Time / UICtlShareData.GetInstance().ModeSpeed;
                    motionCtlMode = motionList[motionCurIndex].CtlMode;
                    motionDirection = motionList[motionCurIndex].Direction;
                    motionAniName = motionList[motionCurIndex].AniName;
                    motionSpeed = motionList[motionCurIndex].Speed * UICtlShareData.GetInstance().ModeSpeed;
                    if (animator != null)
                    {
                        animator.SetTrigger(motionAniName);
                    }
                }
            }
            else if (motionCtlMode == 1000)
            {
                motionCurTime += Time.deltaTime;
                if (motionCurTime < motionTime)
                {
                    // The distance grows even with no path; the Loop instruction wraps it back to
                    // the start once it passes the path length.
                    PathDistanceTravelled += motionSpeed * Time.deltaTime;

                    if (pathCreator != null)
                    {
                        transform.position = pathCreator.path.GetPointAtDistance(PathDistanceTravelled,
                                                 EndOfPathInstruction.Loop) +
                                             pathCreator.transform.position;
                    }
                }
                else
                {
                    motionCurTime = 0.0f;
                    motionCurIndex++;
                    if (motionCurIndex >= motionMaxCount)
                    {
                        motionCurIndex = 0;
                    }

                    motionTime = motionList[motionCurIndex].Time / UICtlShareData.GetInstance().ModeSpeed;
                    motionCtlMode = motionList[motionCurIndex].CtlMode;
                    motionDirection = motionList[motionCurIndex].Direction;
                    motionAniName = motionList[motionCurIndex].AniName;
                    motionSpeed = motionList[motionCurIndex].Speed * UICtlShareData.GetInstance().ModeSpeed;
                    if (animator != null)
                    {
                        animator.SetTrigger(motionAniName);
                    }
                }
            }

            // Checked every frame after the step logic, only while the routine is running.
            if (AiControl == 1)
            {
                Collider[] hitColliders = Physics.OverlapSphere(transform.position, AiDistance, 1 << EnvSectionGlobalData.PropLayer);
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    EnvLinkABallTrigger triggerNodeOne = hitColliders[i].GetComponent<EnvLinkABallTrigger>();
                    if (triggerNodeOne != null && triggerNodeOne.TriggerParent)
                    {
                        var baseNodeTemp = triggerNodeOne.TriggerParent.GetComponent<EnvNodeBase>();
                        if (baseNodeTemp != null && baseNodeTemp.PropType == EnvPropType.LinkABall)
                        {
                            // roll is 1..100, so a dive toward the ball's side happens with chance
                            // (AiSuccess-1)%.
                            int roll = UnityEngine.Random.Range(1, 101);
                            // Stops the routine at once, so at most one pounce happens per run.
                            _beginIt = false;

                            // Side is decided by world x: when the ball has the greater x, a
                            // successful roll gives LeftPounce and a failed one RightPounce; the
                            // other case swaps them.
                            if (baseNodeTemp.transform.position.x > transform.position.x)
                            {
                                if (animator != null)
                                {
                                    if (roll < AiSuccess)
                                    {
                                        animator.SetTrigger("LeftPounce");
                                    }
                                    else 
                                    {
                                        animator.SetTrigger("RightPounce");
                                    }
                                }
                            }
                            else
                            {
                                if (animator != null)
                                {
                                    if (roll < AiSuccess)
                                    {
                                        animator.SetTrigger("RightPounce");
                                    }
                                    else 
                                    {
                                        animator.SetTrigger("LeftPounce");
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            }
        }
    }
}
