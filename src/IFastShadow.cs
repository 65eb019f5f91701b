/*
 * Exposes one method that returns the position an implementer gives for its fast shadow.
 */
using UnityEngine;

public interface IFastShadow
{
    Vector3 FastShadowPosition();
}
