using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Tweens the local scale from one size to another.
    /// </summary>
    [AddComponentMenu("UI动画/3D缩放变化")]
    public class Tween3DScale : UITweenerBase
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        public Vector3 value
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = from * (1 - factor) + to * factor;
        }
    }
}
