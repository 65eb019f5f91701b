/*
 * Handles whatever the LinkABall prop's trigger touches, branching on the other collider's layer.
 * A player prop-center collider receives the prop's type, base data, position and rotation through
 * EnvPlayerCenterCollider, then the prop node's GetIt is called. An advanced-prop trigger resolves
 * its parent node and either ends the game (door or failure prop, then recycling this ball) or
 * adds one gold. AI and obstacle colliders forward to StrikeAI and StrikeObstacle on the
 * EnvPropLinkABall.
 */
using System;
using UnityEngine;

public class EnvLinkABallTrigger : MonoBehaviour
{
    public Transform TriggerParent;

    //指针触发
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.CharacterLayer && other.gameObject.tag.Equals("Player_PropCenter"))//人物的中心点
        {
            if (TriggerParent != null)
            {
                var node = TriggerParent.GetComponent<EnvNodeBase>();
                if (node == null) { return; }

                var centerCollider = other.GetComponent<EnvPlayerCenterCollider>();
                if (centerCollider != null)
                {

                    // Only LinkABall hands data to the player; other prop types go straight on to
                    // GetIt without it.
                    switch (node.PropType)
                    {
                        case EnvPropType.LinkABall:
                            centerCollider.GetPropTypeData(node.PropType, node.BaseData, TriggerParent.position, TriggerParent.eulerAngles);
                            break;
                    }
                }
                //触碰到本体，进行关闭
                //直接进行放置。
                node.GetIt();
            }
        }
        else if (other.gameObject.layer == EnvSectionGlobalData.PropAdvancedLayer)//触发器
        {
            if (other.GetComponent<EnvTriggerBase>() != null)
            {
                EnvTriggerBase envTri = other.GetComponent<EnvTriggerBase>();
                if (envTri != null)
                {
                    EnvNodeBase node = envTri.TriggerParent.GetComponent<EnvNodeBase>();
                    switch (node.PropType)
                    {
                        case EnvPropType.LinkBDoor:
                            // A LinkBDoor trigger tagged "LinkBFailure" fails the game; a door
                            // with any other tag counts as victory at this trigger's position.
                            if (other.gameObject.tag.Equals("LinkBFailure"))
                            {
                                EnvSectionAssist.GameFailure();
                            }
                            else
                            {
                                EnvSectionAssist.GameVictory(this.transform.position);

                            }

                            // Both door outcomes pass TriggerParent's object to
                            // EnvSection.PropRecycle.
                            EnvSection.PropRecycle(TriggerParent.gameObject);
                            break;
                        case EnvPropType.LinkFailure:
                            EnvSectionAssist.GameFailure();
                            EnvSection.PropRecycle(TriggerParent.gameObject);
                            break;
                        // Gold coins only raise the shared gold count by one; the ball is not
                        // recycled.
                        case EnvPropType.GoldCoin:
                            UICtlShareData.GetInstance().curGold++;
                            break;
                    }
                }
            }
        }
        else if (other.gameObject.layer == EnvSectionGlobalData.AiLayer)
        {
            // The AI and obstacle branches both reach the ball through TriggerParent and do
            // nothing if the EnvPropLinkABall is missing.
            if (TriggerParent != null)
            {
                var ball = TriggerParent.GetComponent<EnvPropLinkABall>();

                if (ball != null)
                {
                    ball.StrikeAI();
                }
            }
        }
        else if (other.gameObject.layer == EnvSectionGlobalData.ObstacleLayer)
        {
            if (TriggerParent != null)
            {
                var ball = TriggerParent.GetComponent<EnvPropLinkABall>();

                if (ball != null)
                {
                    ball.StrikeObstacle();
                }
            }
        }
    }
}
