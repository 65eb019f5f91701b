/*
 * Moves a prop along a nearby path once it becomes visible. InitIt puts it back to idle with zero
 * travelled distance. VisibleBegine, called by EnvItemBase when the target comes within range,
 * picks the closest path node around the prop and enables movement. Update then adds to a distance
 * counter each frame and places the prop at that distance along the chosen path. If no path is
 * found, the prop stays idle where it is.
 */
using UnityEngine;
using PathCreation;

public class EnvAiGoalkeeper : EnvAiBase
{
    public  Animator animator;
    public  PathCreator pathCreator;
    public  EndOfPathInstruction endOfPathInstruction;
    public  float speed = 5;
    /// <summary>
    /// Radius of the path-layer sphere query in VisibleBegine; a node must also lie under 10 units
    /// away to be chosen.
    /// </summary>
    private float DetectionDistance = 2.0f;

    private float distanceTravelled;
    private bool _beginIt;
    private enum AiState
    {
        None,
        Idle,
        Walk
    }
    private AiState _aiState;


    public override void InitIt()
    {
        base.InitIt();
        _aiState = AiState.None;
        animator.SetTrigger("Idle");
        distanceTravelled = 0.0f;
        _beginIt = false;

    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        float distanceMin = 10.0f;
        pathCreator = null;
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, DetectionDistance, 1 << EnvSectionGlobalData.PathLayer);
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
                    // Keeps the nearest qualifying node: with nodes at 3 and 1.5 units, the one at
                    // 1.5 wins.
                    if (distanceTemp < distanceMin)
                    {
                        distanceMin = distanceTemp;
                        EnvPathBase envPathBase = triggerNodeOne.TriggerParent.GetComponent<EnvPathBase>();
                        pathCreator = envPathBase.pathCreator;
                    }
                }
            }
        }

        _beginIt = true;
    }

    public override void Update()
    {
        base.Update();

        if (_beginIt)
        {
            FollowPathMove();
        }
    }

    void FollowPathMove()
    {
        if (pathCreator != null)
        {
            // The Walk trigger is sent only on the first moving frame, not every frame.
            if (_aiState != AiState.Walk)
            {
                _aiState = AiState.Walk;
                animator.SetTrigger("Walk");
            }

            distanceTravelled += speed * Time.deltaTime;
            // The path point is offset by the creator's position; past the path's end, the result
            // depends on endOfPathInstruction.
            transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction) + pathCreator.transform.position;
        }
    }

}
