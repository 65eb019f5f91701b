/*
 * Base class giving triggers a parent Transform from which to find their node.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//基类
public class EnvTriggerBase : MonoBehaviour
{
    public Transform TriggerParent;    // 触发器的父亲
}
