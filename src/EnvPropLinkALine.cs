using UnityEngine;

/// <summary>
/// Aim line of a shot (prop id EnvSectionGlobalData.LinkId). A drag sets its sideways value, the
/// line turns to show the aim, and the ball reads the aim from GetDirection when kicked.
/// </summary>
public class EnvPropLinkALine : EnvNodeBase
{
    /// <summary>
    /// The sideways value is the drag point's x times XValueScale, kept within -MaxXValue and
    /// MaxXValue. It is the sideways step per unit forward, so 0.5 aims about 27 degrees off.
    /// </summary>
    public float XValueScale = 0.001f;
    public float MaxXValue = 0.5f;

    private float _xValue;

    public override void InitIt()
    {
        base.InitIt();
        _xValue = 0.0f;
    }

    /// <summary>
    /// Takes the drag's world point on the shot area, whose centre is x 0.
    /// </summary>
    public void SetXValue(Vector3 point)
    {
        _xValue = Mathf.Clamp(point.x * XValueScale, -MaxXValue, MaxXValue);
        transform.eulerAngles = InitValueRotation + new Vector3(0, Mathf.Atan2(_xValue, 1.0f) * Mathf.Rad2Deg, 0);
    }

    /// <summary>
    /// World direction of the aim: forward from the line's placed rotation, turned by the sideways
    /// value.
    /// </summary>
    public Vector3 GetDirection()
    {
        return Quaternion.Euler(InitValueRotation) * new Vector3(_xValue, 0, 1).normalized;
    }
}
