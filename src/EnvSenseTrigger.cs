using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//触发器  当前无用
public class EnvSenseTrigger : MonoBehaviour
{
    /// <summary>
    /// Holds only a parent reference; Start and Update do nothing.
    /// </summary>
    public Transform TriggerParent;    // 路径触发器的父亲

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
