using UnityEngine;

namespace UGUI
{
    /// <summary>
    /// Base of the UI tweens. While enabled it advances a factor from 0 to 1 over duration seconds,
    /// hands each step to OnUpdate, and disables itself after the last step.
    /// </summary>
    public abstract class UITweenerBase : MonoBehaviour
    {
        public float duration = 1f;
        public bool ignoreTimeScale = true;

        private float mFactor = 0f;

        protected abstract void OnUpdate(float factor, bool isFinished);

        protected virtual void Update()
        {
            float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float realTime = ignoreTimeScale ? Time.unscaledTime : Time.time;
            Atom_Update(realTime, delta);
        }

        /// <summary>
        /// One step of delta seconds. realTime is the clock the step was taken on; only delta moves
        /// the factor. A non-positive duration finishes at once.
        /// </summary>
        protected void Atom_Update(float realTime, float delta)
        {
            mFactor = duration > 0f ? mFactor + delta / duration : 1f;

            if (mFactor >= 1f)
            {
                mFactor = 1f;
                Sample(1f, true);
                enabled = false;
            }
            else
            {
                Sample(mFactor, false);
            }
        }

        public void Sample(float factor, bool isFinished)
        {
            OnUpdate(Mathf.Clamp01(factor), isFinished);
        }

        /// <summary>
        /// Puts the factor back to 0 without sampling, so from and to may be set before the next
        /// step draws them.
        /// </summary>
        public void ResetToBeginning()
        {
            mFactor = 0f;
        }

        public void Play()
        {
            enabled = true;
        }

        /// <summary>
        /// Returns the tween of type T on go, added if missing, restarted and enabled with the
        /// given duration.
        /// </summary>
        static public T Begin<T>(GameObject go, float duration) where T : UITweenerBase
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            comp.ResetToBeginning();
            comp.duration = duration;
            comp.Play();
            return comp;
        }

        public virtual void SetStartToCurrentValue()
        {
        }

        public virtual void SetEndToCurrentValue()
        {
        }
    }
}
