/*
 * Moves a RectTransform's anchored position between two points at a constant speed. Distance
 * divided by speed becomes the base tweener's duration. Awake derives the duration from the
 * serialized endpoints, and Begin recomputes it from the current position to the target. Update
 * feeds the base tweener its time step, scaled by rate.
 */
using UnityEngine;

namespace UGUI
{
    [RequireComponent(typeof(RectTransform)), AddComponentMenu("UI动画/匀速位置变化")]
    public class UITweenSpeedMove : UITweenerBase
    {
        public Vector3 from;
        public Vector3 to;
        public float speedVal;
        RectTransform mRectTransform;

        public RectTransform cachedTransform
        {
            get
            {
                if (mRectTransform == null)
                {
                    mRectTransform = GetComponent<RectTransform>();
                }
                return mRectTransform;
            }
        }

        public Vector3 value
        {
            get
            {
                return cachedTransform.anchoredPosition3D;
            }
            set
            {
                cachedTransform.anchoredPosition3D = value;
            }
        }

        void Awake()
        {
            mRectTransform = GetComponent<RectTransform>();
            // For example, a distance of 200 at speedVal 100 gives a duration of 2 seconds. A
            // speedVal of zero makes this float division give infinity or NaN rather than throw.
            duration = Vector3.Distance(to, from) / speedVal;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = from * (1 - factor) + to * factor;
        }
        public float rate = 1.0f;
        protected override void Update()
        {
            float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float realTime = ignoreTimeScale ? Time.unscaledTime : Time.time;
            // A rate of 2 advances the tween twice as fast, and 0 freezes it.
            Atom_Update(realTime, delta * rate);
        }

        static public UITweenSpeedMove Begin(GameObject go, Vector3 pos,float speedVal)
        {
            float duration = 0;
            // The duration is first passed as 0 because the distance needs the component's current
            // position, which is only known once the component exists.
            UITweenSpeedMove comp = Begin<UITweenSpeedMove>(go, duration);
            duration = Vector3.Distance(pos, comp.value) / speedVal;
            comp.duration = duration;
            comp.from = comp.value;
            comp.to = pos;
            // A target equal to the current position gives a duration of 0 and snaps at once.
            if (duration <= 0)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
