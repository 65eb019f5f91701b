/*
 * Passes a LinkABall hit to the obstacle: when a prop-layer collider with an EnvLinkABallTrigger
 * enters, the velocity of its parent's EnvPropLinkABall goes to StrikeIt on the EnvObstacle2 found
 * on TriggerParent.
 */
using UnityEngine;

public class EnvObstacle2Trigger : MonoBehaviour
{
    public Transform TriggerParent;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.PropLayer)//单个碰撞区域层
        {
            var linkTrigger = other.GetComponent<EnvLinkABallTrigger>();
            if (linkTrigger != null && linkTrigger.TriggerParent != null)
            {
                var envABall = linkTrigger.TriggerParent.GetComponent<EnvPropLinkABall>();
                if (envABall.PropType == EnvPropType.LinkABall)
                {
                    var envObstacle = TriggerParent.GetComponent<EnvObstacle2>();
                    envObstacle.StrikeIt(envABall.GetVelocity());
                }
            }
        }
    }
}
