/*
 * Overrides the obstacle hook with an empty body and ignores the value.
 */
using UnityEngine;

public class EnvPlayerObstacleCenter : EnvPlayerCenterCollider
{
    public override void ObstacleHurt(string value)
    {
    }
}
