/*
 * Accepts a joystick position passed in as a Vector3.
 */
using UnityEngine;

public interface IJoyStick
{
    void SetJoyPosition(Vector3 vector3);
}
