/*
 * Fades an AudioSource's volume linearly between from and to, each limited to 0 to 1 in the
 * inspector. Each update sets the volume and switches the source off while it is near silent.
 * Begin starts the fade from the current volume.
 */
using System;
using UnityEngine;

namespace UGUI
{
    [RequireComponent(typeof(AudioSource)), AddComponentMenu("UI动画/声音变化")]
    public class UITweenVolume : UITweenerBase
    {

        private AudioSource mSource;

        [Range(0,1)]
        public float from = 1;
        [Range(0, 1)]
        public float to = 1;

        public AudioSource audioSource
        {
            get
            {
                if (mSource == null)
                {
                    mSource = GetComponent<AudioSource>();

                    if (mSource == null)
                    {
                        mSource = GetComponent<AudioSource>();
                        if (mSource == null)
                        {
                            // With no AudioSource present, the tween disables itself. The value
                            // getter then reports 0, and the setter does nothing.
                            enabled = false;
                        }
                    }
                }
                return mSource;
            }
        }

        public float value
        {
            get { return audioSource != null ? mSource.volume : 0; }
            set { if (audioSource != null) mSource.volume = value; }
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = from * (1f - factor) + to * factor;
            // Volumes at or below 0.01 disable the AudioSource, and it is enabled again once a
            // later frame raises the volume above that level.
            mSource.enabled = mSource.volume > 0.01f;
        }

        static public UITweenVolume Begin(GameObject go, float duration, float targetVolume)
        {
            UITweenVolume comp = Begin<UITweenVolume>(go, duration);
            comp.from = comp.value;
            comp.to = targetVolume;
            return comp;
        }
        /// <summary>
        /// Captures the live volume as the start point. SetEndToCurrentValue below does the same
        /// for the end point.
        /// </summary>
        public override void SetStartToCurrentValue()
        {
            from = value;
        }
        public override void SetEndToCurrentValue()
        {
            to = value;
        }
    }
}
