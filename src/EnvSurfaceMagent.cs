/*
 * Once the item becomes visible, it pulls nearby physics-object props toward itself each frame
 * with a constant force and stops at the inner radius. Editor gizmos draw both radii.
 */
using UnityEngine;

public class EnvSurfaceMagent : EnvItemBase
{
    bool _beginFlag = false;

    public float magentForce = 15.0f;
    public bool attract = true;
    public float outerRadius = 5.0f;
    public float innerRadius = 2.0f;

    public override void InitIt()
    {
        base.InitIt();
        // Clearing the flag on init keeps a reused item inert until it becomes visible again.
        _beginFlag = false;
    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        _beginFlag = true;
    }

    public override void Update()
    {
        base.Update();
        // When attract is false, no force is applied at all; the item does not repel.
        if(_beginFlag == true & attract == true)
        {
            Collider[] cols = Physics.OverlapSphere(this.transform.position, outerRadius);
            foreach (var item in cols)
            {
                // Only objects outside innerRadius are pulled: with radii 5 and 2, only those
                // between 2 and 5 units away.
                if (item.GetComponent<Rigidbody>() && item.GetComponent<EnvNodeBase>()
                    && item.GetComponent<EnvNodeBase>().PropType == EnvPropType.PhysicsObject
                    && (Vector3.Distance(this.transform.position, item.transform.position) > innerRadius))
                {
                    // Because the direction is normalized, the pull has the same strength at any
                    // distance.
                    item.GetComponent<Rigidbody>().AddForce((this.transform.position - item.transform.position).normalized * magentForce, ForceMode.Force);
                }
                   
            }
        }
    }

    void OnDrawGizmos()
    {
        if (attract == true)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(this.transform.position, outerRadius);
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(this.transform.position, innerRadius);
        }
    }
}
