// Stand-in for HOTween (Holoville.HOTween): moves a Transform's localPosition or localScale to a value,
// or turns its localRotation by Euler angles, over game time, on the DG.Tweening stand-in's tweens.
using System;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal string property;
        internal Vector3 end;
        internal int loops = 1;
        internal float delay;
        internal Action onComplete;

        /// <summary>
        /// isRelative is ignored in this stub, unlike HOTween, where true makes the end value an
        /// offset from the start value.
        /// </summary>
        public TweenParms Prop(string propertyName, Vector3 endValue, bool isRelative = false)
        {
            property = propertyName;
            end = endValue;
            return this;
        }

        public TweenParms Loops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParms OnComplete(Action function)
        {
            onComplete = function;
            return this;
        }
    }

    public static class HOTween
    {
        public static DG.Tweening.Tween To(object target, float duration, TweenParms p)
        {
            // Only a Transform target works in this stub, and any property other than
            // localPosition or localScale turns localRotation; HOTween tweens the named property
            // of any object.
            var transform = (Transform)target;
            Vector3 start = Vector3.zero;
            Quaternion startRotation = Quaternion.identity;
            Action begin = () =>
            {
                start = p.property == "localPosition" ? transform.localPosition : transform.localScale;
                startRotation = transform.localRotation;
            };
            Action<float> apply = t =>
            {
                if (p.property == "localPosition") transform.localPosition = Vector3.Lerp(start, p.end, t);
                else if (p.property == "localScale") transform.localScale = Vector3.Lerp(start, p.end, t);
                else transform.localRotation = startRotation * Quaternion.Euler(p.end * t);
            };
            return new DG.Tweening.Tween(target, duration, begin, apply) { loops = p.loops, delay = p.delay, onComplete = p.onComplete };
        }

        public static bool IsTweening(object target) { return DG.Tweening.Tween.Any(target); }
    }
}
