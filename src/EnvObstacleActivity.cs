/*
 * Obstacle that plays its Action animation once when the target comes within ActivityDistance,
 * after it has become visible, and only if UseAnimation is set and an Animator is assigned.
 */
using System;
using UnityEngine;

public class EnvObstacleActivity : EnvObstacle
{
    public float ActivityDistance = 100;
    public bool UseAnimation = false;
    public Animator ActivityAni;

    private bool _checkUseAnimation = false;
    private int _activityAniState = 0;
    private bool _beginFlag;

    private float _distanceFromTarget;

    public override void InitIt()
    {
        base.InitIt();
        _beginFlag = false;
        if (ActivityAni == null)
        {
            _checkUseAnimation = false;
        }
        else
        {
            _checkUseAnimation = true;
            // _activityAniState is a latch: 0 waits and 1 means Action has fired; only InitIt
            // clears it.
            _activityAniState = 0;
            ActivityAni.SetTrigger("Idle");
        }
    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        _beginFlag = true;
    }

    public override void Update()
    {
        base.Update();
        if (_beginFlag && UseAnimation && _checkUseAnimation && _activityAniState == 0)
        {
            // Checked every frame until it fires; after that the outer condition fails and no
            // distance is computed.
            _distanceFromTarget = Vector3.Distance(transform.position, TargetPos);
            if (_distanceFromTarget < ActivityDistance && _activityAniState != 1)
            {
                _activityAniState = 1;
                ActivityAni.SetTrigger("Action");
            }
        }
    }
}
