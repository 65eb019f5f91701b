/*
 * Passes a LinkABall hit to the goalkeeper: when a prop-layer collider with an EnvLinkABallTrigger
 * enters, the velocity of its parent's EnvPropLinkABall goes to StrikeIt on the EnvAiGoalkeeper2
 * found on TriggerParent.
 */
using UnityEngine;

public class EnvGoalKeeperTrigger : MonoBehaviour
{
    public Transform TriggerParent;

    void OnTriggerEnter (Collider other)
    {
        //此处为被打中的触发器
        if (other.gameObject.layer == EnvSectionGlobalData.PropLayer)
        {
            var linkTrigger = other.GetComponent<EnvLinkABallTrigger>();
            if (linkTrigger != null && linkTrigger.TriggerParent != null)
            {
                var ball = linkTrigger.TriggerParent.GetComponent<EnvPropLinkABall>();
                if (ball.PropType == EnvPropType.LinkABall)
                {
                    var keeper = TriggerParent.GetComponent<EnvAiGoalkeeper2>();
                    keeper.StrikeIt(ball.GetVelocity());
                }
            }
        }
    }
}
