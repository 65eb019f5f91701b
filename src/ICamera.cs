/*
 * Lets callers get a camera's transform and its GetCameraGoundY value.
 */
using UnityEngine;

public interface ICamera
{
    Transform GetCameraTransform();

    float GetCameraGoundY();

}
