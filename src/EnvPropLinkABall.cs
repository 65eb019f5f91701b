using UnityEngine;

/// <summary>
/// The kickable ball (prop id 2005). ActionIt launches it along the aim of the nearest aim line,
/// and it flies straight at Speed. A door or failure zone ends the shot through its
/// EnvLinkABallTrigger child; a keeper or an obstacle stops it, which is a miss; so is flying
/// EnvSectionGlobalData.LineDetectionDistance or MaxFlyTime without anything ending it.
/// </summary>
public class EnvPropLinkABall : EnvNodeBase
{
    public float Speed = 30.0f;
    public float MaxFlyTime = 3.0f;

    private bool _isFly;
    private Vector3 _velocity;
    private float _flyDistance;
    private float _flyTime;

    public override void InitIt()
    {
        base.InitIt();
        _isFly = false;
        _velocity = Vector3.zero;
        _flyDistance = 0.0f;
        _flyTime = 0.0f;
    }

    /// <summary>
    /// Recycling ends the flight. The velocity is kept until the next InitIt, so a keeper or an
    /// obstacle whose trigger runs later in the same step still turns by it.
    /// </summary>
    public override void ReleaseIt()
    {
        base.ReleaseIt();
        _isFly = false;
    }

    /// <summary>
    /// 踢球. A ball already in flight ignores the kick.
    /// </summary>
    public void ActionIt(int value)
    {
        if (_isFly)
        {
            return;
        }
        _isFly = true;
        _flyDistance = 0.0f;
        _flyTime = 0.0f;
        _velocity = GetAimDirection() * Speed;
    }

    public Vector3 GetVelocity()
    {
        return _velocity;
    }

    /*被守门员挡住*/
    public void StrikeAI()
    {
        MissIt();
    }

    /*被障碍挡住*/
    public void StrikeObstacle()
    {
        MissIt();
    }

    void Update()
    {
        if (!_isFly)
        {
            return;
        }

        Vector3 step = _velocity * Time.deltaTime;
        transform.position += step;
        _flyDistance += step.magnitude;
        _flyTime += Time.deltaTime;

        if (_flyDistance > EnvSectionGlobalData.LineDetectionDistance || _flyTime > MaxFlyTime)
        {
            MissIt();
        }
    }

    /// <summary>
    /// Only a ball in flight can miss, and only once. It is recycled before the failure is
    /// reported, so the revive of reward mode may reuse it as the next ball.
    /// </summary>
    private void MissIt()
    {
        if (!_isFly)
        {
            return;
        }
        _isFly = false;
        EnvSection.PropRecycle(gameObject);
        EnvSectionAssist.GameFailure();
    }

    /// <summary>
    /// The nearest aim line on the prop layer within LineDetectionDistance gives the direction;
    /// without one the ball flies straight along +z.
    /// </summary>
    private Vector3 GetAimDirection()
    {
        EnvPropLinkALine nearLine = null;
        float nearDistance = 0.0f;
        Collider[] colliders = Physics.OverlapSphere(transform.position, EnvSectionGlobalData.LineDetectionDistance, 1 << EnvSectionGlobalData.PropLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvPropTrigger trigger = colliders[i].GetComponent<EnvPropTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvPropLinkALine line = trigger.TriggerParent.GetComponent<EnvPropLinkALine>();
                if (line != null && line.PropType == EnvPropType.LinkALine)
                {
                    float distance = Vector3.Distance(line.transform.position, transform.position);
                    if (nearLine == null || distance < nearDistance)
                    {
                        nearLine = line;
                        nearDistance = distance;
                    }
                }
            }
        }

        if (nearLine == null)
        {
            return Vector3.forward;
        }
        return nearLine.GetDirection();
    }
}
