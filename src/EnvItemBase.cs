/*
 * Base for props that wake when the target comes near and recycle themselves when the ground under
 * them is gone. Update checks target distance every 0.1 seconds and calls VisibleBegine once;
 * LateUpdate raycasts downward every 0.3 seconds.
 */
using UnityEngine;

public class EnvItemBase : EnvNodeBase
{

    public float InitDistance = 10.0f;
    public bool UseOneTime = true;
    private readonly Vector3 _rayCheckOffset = EnvSectionGlobalData.GroundCheckOffset;
    private readonly float _rayCheckDistance = EnvSectionGlobalData.GroundCheckDistance;

    private bool _initFlag = false;
    private float _distanceVisible = 0.0f;
    private float _curVisibleTime = 0.0f;
    private const float MaxVieibleTime = 0.1f;

    private float _curCheckTime = 0.0f;
    private const float MaxCheckTime = 0.3f;

    public override void InitIt()
    {
        base.InitIt();

        // Clearing _initFlag lets a reused prop wake again.
        _initFlag = false;
        _curVisibleTime = 0.0f;
        _curCheckTime = 0.0f;
    }

    public virtual void Update()
    {
        if (_initFlag == false)
        {
            _curVisibleTime += Time.deltaTime;
            if (_curVisibleTime < MaxVieibleTime)
            {
                return;
            }
            _curVisibleTime = 0.0f;

            // TargetPos comes from UpdateLogic; until that is called it is zero from InitIt, so
            // distance is measured to the origin.
            _distanceVisible = Vector3.Distance(this.TargetPos, transform.position);
            if (_distanceVisible < InitDistance)
            {
                _initFlag = true;
                VisibleBegine();
            }
        }
    }

    void LateUpdate()
    {
        _curCheckTime += Time.deltaTime;
        if (_curCheckTime < MaxCheckTime)
        {
            return;
        }
        _curCheckTime = 0.0f;

        // No hit on the disappear layer below the offset point means the prop is recycled; this
        // runs whether or not the prop has woken.
        var hitState = Physics.Raycast(transform.position + _rayCheckOffset, Vector3.down, _rayCheckDistance,
            1 << EnvSectionGlobalData.PropDisappearLayer);
        if (hitState == false)
        {
            EnvSection.PropRecycle(this.gameObject);
        }
    }
}
