/*
 * Tests entering colliders against layer 10, a literal rather than an EnvSectionGlobalData value,
 * and the Player_PropCenter tag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



//玩家碰撞触发
public class EnvPlayerTrigger : MonoBehaviour
{
    public string HurtValue = "100";

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 10 && other.gameObject.tag.Equals("Player_PropCenter"))
        {
        }
    }
}
