/*
 * Overrides the death hook with an empty body, so death has no effect.
 */
using UnityEngine;

public class EnvPlayerDeathCenter : EnvPlayerCenterCollider
{
    public override void DeathHurt()
    {
    }
}
