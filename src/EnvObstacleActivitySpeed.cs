/*
 * Activity obstacle whose wake distance and animation speed come from a table keyed by BaseData.
 * On wake, the animation speed follows the target's current speed, clamped to a range, and Action
 * then fires once when the target is close enough.
 */
using System.Globalization;
using UnityEngine;

public class EnvObstacleActivitySpeed : EnvObstacle
{
    public float ActivityDistance = 100;
    public bool UseAnimation = false;
    public Animator ActivityAni;

    private bool _checkUseAnimation = false;
    private int _activityAniState = 0;

    private float _rate = 0;
    private float _minTargetSpeed = 0;
    private float _minSpeed = 0;
    private float _maxSpeed = 0;
    private float _curSpeed = 0;

    private bool _beginFlag;

    private float _distanceFromTarget;

    public override void InitIt()
    {
        base.InitIt();

        _beginFlag = false;

        // Runs after base.InitIt, so the key is BaseData after any DefaultData swap, and the
        // table's InitDistance replaces the inspector value.
        var tempData = EnvAssistResource.ObstacleActivityDistanceId[BaseData];
        // Invariant culture makes decimal points parse the same in every locale.
        InitDistance = float.Parse(tempData.InitDistance, CultureInfo.InvariantCulture);
        _rate = float.Parse(tempData.Rate, CultureInfo.InvariantCulture);
        _minTargetSpeed = float.Parse(tempData.MinTargetSpeed, CultureInfo.InvariantCulture);
        _minSpeed = float.Parse(tempData.MinSpeed, CultureInfo.InvariantCulture);
        _maxSpeed = float.Parse(tempData.MaxSpeed, CultureInfo.InvariantCulture);

        if (ActivityAni == null)
        {
            _checkUseAnimation = false;
        }
        else
        {
            _checkUseAnimation = true;
            _activityAniState = 0;
            ActivityAni.SetTrigger("Idle");
        }
    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        _beginFlag = true;

        if (_checkUseAnimation)
        {
            // Set once at wake: TargetSpeed 20, MinTargetSpeed 10 and Rate 0.1 give 1.0, which
            // stays inside MinSpeed 0.5 and MaxSpeed 2; TargetSpeed 40 would give 3 and clamp to
            // 2.
            _curSpeed = (TargetSpeed - _minTargetSpeed) * _rate;
            if (_curSpeed <= _minSpeed)
            {
                ActivityAni.speed = _minSpeed;
            }
            else if (_curSpeed >= _maxSpeed)
            {
                ActivityAni.speed = _maxSpeed;
            }
            else
            {
                ActivityAni.speed = _curSpeed;
            }
        }
    }

    public override void Update()
    {
        base.Update();
        if (_beginFlag && UseAnimation && _checkUseAnimation && _activityAniState == 0)
        {
            _distanceFromTarget = Vector3.Distance(transform.position, TargetPos);
            if (_distanceFromTarget < ActivityDistance && _activityAniState != 1)
            {
                _activityAniState = 1;
                ActivityAni.SetTrigger("Action");
            }
        }
    }
}
