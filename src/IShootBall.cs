/*
 * Receives aim direction updates during a touch, then a notice when the touch ends.
 */
using UnityEngine;

public interface IShootBall
{
    void SetShootBallDirection(Vector3 direction);

    /*触控结束*/
    void SetShootBallEnd();
}
