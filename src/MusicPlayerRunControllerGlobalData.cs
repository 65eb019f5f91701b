/*
 * Static tuning values for MusicPlayerRun and its controller: the start and per-section offsets,
 * the seconds before ActionToBall fires, and Animator trigger names.
 */
using UnityEngine;

public class MusicPlayerRunControllerGlobalData
{
    public static Vector3 PlayerOffsetPosition = new Vector3(0, 0, 12f);
    public static Vector3 SectionOffsetPosition = new Vector3(0, 0, 68);

    public static float ForwardDistance = 4;
    public static float ForwardTime = 0.43f;
    public static string RoleIdleAniName = "FootBallIdle";
    public static string RoleFinishAniName = "Idle1";
}
