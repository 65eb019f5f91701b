/*
 * Spins the object by RotateV3 degrees per second on its local axes.
 */
using UnityEngine;

public class EnvObjRotation : MonoBehaviour
{
    public Vector3 RotateV3 = Vector3.zero;

    private void Update()
    {
        transform.localEulerAngles += RotateV3 * Time.deltaTime;
    }
}
