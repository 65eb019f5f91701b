using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Tweens the local position from one point to another.
    /// </summary>
    [AddComponentMenu("UI动画/3D位置变化")]
    public class Tween3DPosition : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;

        public Vector3 value
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = from * (1 - factor) + to * factor;
        }
    }
}
