/*
 * Reacts when the player's death-center collider enters this trigger: on entry from the character
 * layer with tag "Player_DeathCenter", it finds the EnvNodeBase on TriggerParent, calls DeathHurt
 * on the player's EnvPlayerCenterCollider if present, then calls GetIt on the node.
 */
using System;
using UnityEngine;

public class EnvDeathTrigger : MonoBehaviour
{
    public Transform TriggerParent;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.CharacterLayer && other.gameObject.tag.Equals("Player_DeathCenter"))//人物的中心点
        {
            if (TriggerParent != null)
            {
                var node = TriggerParent.GetComponent<EnvNodeBase>();
                // Without a node on TriggerParent nothing happens, not even DeathHurt.
                if (node == null) { return; }

                var centerCollider = other.GetComponent<EnvPlayerCenterCollider>();
                if (centerCollider != null)
                {
                    centerCollider.DeathHurt();
                }

                node.GetIt();
            }
        }
    }
}
