/*
 * While a rigidbody is inside the trigger, it is pushed along this object's up axis and gets
 * raised drag; on exit its drag values are reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//临时添加的水面测试
public class EnvWaterSurface : MonoBehaviour
{
    public float pressure = 0.5f;
    public float waterDrag = 1f;


    private void OnTriggerStay(Collider other)
    {
        Rigidbody tempRb = other.GetComponent<Rigidbody>();
        if (tempRb != null)
        {
            // OnTriggerStay fires every physics step while overlapping, so this impulse is applied
            // repeatedly, not once.
            tempRb.AddForce(pressure * transform.up, ForceMode.Impulse);

            tempRb.drag = waterDrag;
            tempRb.angularDrag = 2f;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Rigidbody tempRb = other.GetComponent<Rigidbody>();
        if (tempRb != null)
        {
            // Resets to Unity's Rigidbody defaults, not to the values the body had before
            // entering.
            tempRb.drag = 0;
            tempRb.angularDrag = 0.05f;
        }
    }

}
