/*
 * When a player collider enters, or an AI collider if AiCanUseIt is set, the prop node's data is
 * handed to the entrant. OnTriggerEnter filters by layer and tag. TriggerIt then reads the
 * EnvNodeBase on TriggerParent, passes a type-specific payload to the entrant's
 * EnvPlayerCenterCollider, and finally calls GetIt on the node.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using XLua;


//吃道具触发器
public class EnvPropTrigger : MonoBehaviour
{
    public Transform TriggerParent;    // 道具触发器的父亲

    /// <summary>
    /// Defaults to false, so colliders tagged Ai_PropCenter are ignored unless this is set in the
    /// Inspector.
    /// </summary>
    public bool AiCanUseIt;    //只用在Ai需要吃东西才添加      
    /// <summary>
    /// Gates the player branch; it starts true and, being private, is not serialized.
    /// </summary>
    private bool PlayerCanUseIt=true;

    private void OnTriggerEnter(Collider other)
    {
        Debug.LogError("xxzzzyyy OnTriggerEnter");
        if (PlayerCanUseIt&&other.gameObject.layer == EnvSectionGlobalData.CharacterLayer && other.gameObject.tag.Equals("Player_PropCenter"))
        {
            TriggerIt(other);
        }


        //AI吃道具
        if (AiCanUseIt && other.gameObject.layer == EnvSectionGlobalData.AiLayer && other.gameObject.tag.Equals("Ai_PropCenter"))
        {
            TriggerIt(other);
        }
    }
    private void TriggerIt(Collider other)
    {
        Debug.LogError("xxzzzyyy TriggerIt");
        if (TriggerParent != null)
        {
            var envNodeBase = TriggerParent.GetComponent<EnvNodeBase>();
            if (envNodeBase == null) return;  //节点走了,触发器并没有销毁

            //先执行
            var penvPlayerCenterCollider = other.GetComponent<EnvPlayerCenterCollider>();
            if (penvPlayerCenterCollider != null)
            {
                // The payload depends on the type: RebornGroup sends a point list, WaypointGroup
                // sends a waypoint list, and every other type sends the parent's world position
                // and Euler angles.
                switch (envNodeBase.PropType)
                {
                    case EnvPropType.RebornGroup:
                        {
                            penvPlayerCenterCollider.GetPropTypeDataObject(
                                envNodeBase.PropType,
                                envNodeBase.BaseData,
                                envNodeBase.GetPointList()
                            );
                        }
                        break;
                    case EnvPropType.WaypointGroup:
                        {
                            penvPlayerCenterCollider.GetPropTypeDataClass(
                                envNodeBase.PropType,
                                envNodeBase.BaseData,
                                envNodeBase.GetWaypointList()
                            );
                        }
                        break;

                    default:
                        {
                            penvPlayerCenterCollider.GetPropTypeData(
                                envNodeBase.PropType,
                                envNodeBase.BaseData,
                                TriggerParent.position,
                                TriggerParent.eulerAngles
                            );
                        }
                        break;

                }

            }

            // Runs after the handoff, and also when the entrant has no EnvPlayerCenterCollider, so
            // such an entrant still consumes the prop without receiving data.
            envNodeBase.GetIt();


        }
    }
}
