using UnityEngine;

/// <summary>
/// Finish effect beside the goal. It idles until a goal, when SetEffectState plays its celebration:
/// the animator gets "Action" and the celebration object is shown. Both are optional.
/// </summary>
public class EnvPropES_colourbar : EnvNodeBase
{
    public Animator animator;
    public Transform EffectTf;

    public override void InitIt()
    {
        base.InitIt();
        if (animator != null)
        {
            animator.SetTrigger("Idle");
        }
        if (EffectTf != null)
        {
            EffectTf.gameObject.SetActive(false);
        }
    }

    /*庆祝状态*/
    public void SetEffectState()
    {
        if (animator != null)
        {
            animator.SetTrigger("Action");
        }
        if (EffectTf != null)
        {
            EffectTf.gameObject.SetActive(true);
        }
    }
}
