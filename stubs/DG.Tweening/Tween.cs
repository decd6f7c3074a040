// Stand-in for DOTween (DG.Tweening): tweens that run over game time, ticked by EngineHost each frame.
// HOTween's and splineMove's stand-ins run on the same tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        static readonly List<Tween> active = new List<Tween>();

        internal readonly object target;
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        internal int loops = 1;
        internal float delay;
        internal bool paused;
        internal Action onComplete;
        float position;
        bool begun, complete;

        /// <summary>begin notes the start values when the tween begins; apply sets the value at a
        /// fraction (0 to 1) of one loop.</summary>
        internal Tween(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            active.Add(this);
        }

        public bool IsPlaying() { return !paused && !complete; }

        public float Duration(bool includeLoops = true)
        {
            // includeLoops is ignored in this stub, unlike DOTween, where Duration(false) gives
            // one loop's length; here it always counts all loops, or gives infinity when loops is
            // negative.
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        /// <summary>The time into the tween, loops included; setting it moves the tween there.</summary>
        public float fullPosition
        {
            get { return position; }
            set
            {
                position = Mathf.Clamp(value, 0, Duration(true));
                Apply();
            }
        }

        /// <summary>
        /// The ease is ignored in this stub, so every tween runs linearly, unlike DOTween, which
        /// shapes the tween by its ease.
        /// </summary>
        public Tween SetEase(Ease ease) { return this; }

        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        void Apply()
        {
            if (!begun)
            {
                begun = true;
                if (begin != null) begin();
            }
            if (duration <= 0 || (loops >= 0 && position >= Duration(true))) apply(1);
            else apply(position % duration / duration);
        }

        void Tick(float dt)
        {
            if (paused || complete) return;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
                delay = 0;
            }
            position += dt;
            Apply();
            if (loops >= 0 && position >= Duration(true))
            {
                complete = true;
                active.Remove(this);
                if (onComplete != null) onComplete();
            }
        }

        internal static void TickAll(float dt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.target is UnityEngine.Object o && !o) active.Remove(t);
                else t.Tick(dt);
            }
        }

        internal static bool Any(object target) { return active.Exists(t => t.target == target && !t.complete); }

        internal static void KillAll() { active.Clear(); }
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = transform.localRotation;
            return new Tween(transform, duration, () => start = transform.localRotation,
                t => transform.localRotation = start * Quaternion.Euler(endValue * t));
        }
    }
}
