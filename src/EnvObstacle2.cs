/*
 * Obstacle that, once visible, reacts to its first strike: it optionally turns by the hit
 * direction, plays Die and hides its collider. InitIt restores the collider and idle state for
 * reuse.
 */
using UnityEngine;

public class EnvObstacle2: EnvItemBase
{
   public Animator animator;
   private bool _beginIt;

   public Collider ColliderTf;
   public bool UseRotationAni = true;
   public bool HideAfterCollider = true;

   public override void InitIt()
   {
      base.InitIt();
      _beginIt = false;
      if (animator != null)
      {
         animator.SetTrigger("Idle");
      }

      // ColliderTf must be assigned; it is re-enabled here because a strike may have turned it
      // off.
      ColliderTf.gameObject.SetActive(true);
   }

   public override void VisibleBegine()
   {
      base.VisibleBegine();
      _beginIt = true;
   }

   public void StrikeIt(Vector3 velocity)
   {
      if (_beginIt)
      {

         if (UseRotationAni)
         {
            Vector3 newDir = Vector3.ProjectOnPlane(velocity.normalized, Vector3.up);
            //计算和z轴的夹角
            var newAngle = Vector3.Angle(newDir, Vector3.forward);
            //计算旋转朝向
            var newMasterSign = Vector3.Dot(Vector3.up, Vector3.Cross(newDir, Vector3.forward)) < 0 ? -1 : 1;
            transform.localEulerAngles += new Vector3(0, newAngle * newMasterSign, 0);
         }

         if (animator != null)
         {
            animator.SetTrigger("Die");
         }

         if (HideAfterCollider)
         {
            ColliderTf.gameObject.SetActive(false);
         }
      }
      // Later strikes are ignored until VisibleBegine sets the flag again.
      _beginIt = false;
   }
}
