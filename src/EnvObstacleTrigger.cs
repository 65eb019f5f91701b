/*
 * When a character-layer collider tagged Player_ObstacleCenter enters, HurtValue goes to that
 * collider's EnvPlayerCenterCollider and to the EnvNodeBase on TriggerParent; nothing happens if
 * TriggerParent is unset or lacks that component.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//障碍物触发器
// 进入撞击带，人物受伤
public class EnvObstacleTrigger : MonoBehaviour
{
    public Transform TriggerParent;    // 隧道触发器的父亲
    public string HurtValue = "100";


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.CharacterLayer && other.gameObject.tag.Equals("Player_ObstacleCenter") && TriggerParent != null)
        {
            var envNodeBase = TriggerParent.GetComponent<EnvNodeBase>();
            if (envNodeBase == null) return;

            var penvPlayerCenterCollider = other.GetComponent<EnvPlayerCenterCollider>();
            if (penvPlayerCenterCollider != null)
            {
                penvPlayerCenterCollider.ObstacleHurt(HurtValue);
            }

            // The node is hit even when the entering collider has no EnvPlayerCenterCollider.
            envNodeBase.HitIt(HurtValue);

        }
    }
}
