/*
 * Keeps the rigidbody weightless after InitIt and lets gravity act once VisibleBegine runs; InitIt
 * must come first.
 */
using UnityEngine;

/// <summary>
/// 物理道具
/// </summary>
public class EnvPhysicsBase : EnvItemBase {
    private Rigidbody _rigidbody;

    public override void InitIt() {
        base.InitIt();
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.useGravity = false;
    }

    public override void VisibleBegine() {
        base.VisibleBegine();
        _rigidbody.useGravity = true;
    }
}
