/*
 * Animates a whole number shown in a sibling Text component from a start value to an end value.
 * The base tweener calls OnUpdate with a progress factor, and the interpolated number is written
 * as text, optionally zero-padded. It is then read back by parsing that text. After each write,
 * registered threshold callbacks are checked against the shown number, and at most one fires per
 * frame. Begin takes the number currently on screen as the start, so text that does not parse
 * starts the count at 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 计数数字动画控件 
/// </summary>
namespace UGUI
{
    [RequireComponent(typeof(RectTransform)), AddComponentMenu("UI动画/Text控件数字动画(UITweenNumberCounter)")]
    public class UITweenNumberCounter : UITweenerBase
    {
        public uint from;
        public uint to;
        public int limitLength;
        public bool playSound = false;

        private Text mText;

        Dictionary<int, System.Action<bool>> mDicActions = new Dictionary<int, System.Action<bool>>();

        public Text cachedText
        {
            get
            {
                if (mText == null)
                {
                    mText = GetComponent<Text>();
                }
                return mText;
            }
        }

        /// <summary>
        /// Reading parses the displayed text rather than returning a stored field, so the number
        /// shown on screen is the number in use.
        /// </summary>
        public uint value
        {
            get { return TextToUInt(); }
            set { SetUIntToText(value); }
        }

        uint TextToUInt()
        {
            try
            {
                return Convert.ToUInt32(cachedText.text);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        void SetUIntToText(uint val)
        {
            try
            {
                // A nonzero limitLength pads with leading zeros, for example 7 with limitLength 3
                // shows "007". If formatting throws, the text is cleared.
                cachedText.text = limitLength == 0 ? val.ToString() : val.ToString("D" + limitLength);
            }
            catch (Exception)
            {
                if (cachedText != null)
                {
                    cachedText.text = string.Empty;
                }
            }
        }

        internal static uint InterpolateUInt32(uint from, uint to, float progress)
        {
            // Exact endpoints return without arithmetic, so the first and last frames match from
            // and to exactly.
            if (progress == 0) return from;
            if (progress == 1) return to;
            try
            {

                double range = (double)to - (double)from;
                range *= progress;
                // Adds half a step away from the start, so cutting off the fraction rounds. For
                // example, from 10 to 20 at progress 0.25 gives range 2.5 + 0.5 = 3, so 13.
                range += range > 0 ? 0.5 : -0.5;
                // The half step is cut off with the rest of the fraction, so val stays between from
                // and to.
                double val = from + Math.Truncate(range);
                if (val >= 0)
                {
                    return Convert.ToUInt32(val);
                }
                else
                {
                    return 0;
                }
            }
            catch(Exception)
            { }
            // Reached only if the conversion throws; the target is shown instead.
            return to;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            value = InterpolateUInt32(from, to, factor);

            int actionKey = -1;
            // Takes the first key, in the dictionary's enumeration order, that the shown value has
            // reached. This is not necessarily the largest such key.
            foreach (var item in mDicActions)
            {
                if (value >= item.Key)
                {
                    actionKey = item.Key;
                    break;
                }
            }

            if (mDicActions.ContainsKey(actionKey))
            {
                if (mDicActions[actionKey] != null)
                {
                    mDicActions[actionKey].Invoke(true);
                    // The entry is nulled and removed, so each callback runs at most once. The
                    // removal also changes the dictionary the caller passed in.
                    mDicActions[actionKey] = null;
                }
                mDicActions.Remove(actionKey);
            }

            if (playSound)
            {
            }
        }

        static public UITweenNumberCounter Begin(GameObject go, float duration, uint to)
        {
            UITweenNumberCounter comp = Begin<UITweenNumberCounter>(go, duration);
            comp.from = comp.value;
            comp.to = to;
            // A duration of zero or less jumps straight to the target and stops the tween.
            if (duration <= 0)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }


        /// <summary>
        /// 设置中间间隔执行的动作
        /// </summary>
        /// <param name="actions"></param>
        public void SetIntervalAction(Dictionary<int, System.Action<bool>> actions)
        {
            // Keeps the caller's dictionary by reference rather than copying it, and replaces any
            // earlier set.
            mDicActions = actions;
        }
    }

}
