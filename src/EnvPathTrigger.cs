/*
 * Holds only the parent Transform reference for this trigger.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class EnvPathTrigger : MonoBehaviour
{
    public Transform TriggerParent;    // 隧道触发器的父亲
}
