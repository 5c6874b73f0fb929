// Stand-in for the DOTween plugin (DG.Tweening): scale and rotate tweens that run over the engine's frames.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360, which this stub lacks.
    /// </summary>
    public enum RotateMode { Fast, WorldAxisAdd, LocalAxisAdd }

    /// <summary>
    /// A tween starts playing at once and advances each frame by Time.deltaTime (DOTween's default
    /// OutQuad ease); at the end it sets the final value and calls onComplete once. A killed tween
    /// never completes, unless killed with complete = true; a tween whose target was destroyed is
    /// dropped.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal bool active = true;

        /// <summary>
        /// Empty in this stub. Here a tween plays from the moment it is created and cannot be
        /// paused, whereas DOTween's Play resumes a paused tween.
        /// </summary>
        public void Play() { }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete)
            {
                Complete();
            }
            else
            {
                active = false;
                DOTween.Remove(this);
            }
        }

        internal void Advance(float deltaTime)
        {
            if (!active) return;
            if (target == null)
            {
                active = false;
                DOTween.Remove(this);
                return;
            }
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                Complete();
                return;
            }
            float t = elapsed / duration;
            Apply(1f - (1f - t) * (1f - t));
        }

        private void Complete()
        {
            active = false;
            DOTween.Remove(this);
            if (target != null) Apply(1f);
            if (onComplete != null) onComplete();
        }

        /// <summary>Sets the value for eased progress t (0..1).</summary>
        internal abstract void Apply(float t);
    }

    public abstract class Tweener : Tween { }

    internal class ScaleTweener : Tweener
    {
        private readonly UnityEngine.Transform transform;
        private readonly UnityEngine.Vector3 from;
        private readonly UnityEngine.Vector3 to;

        public ScaleTweener(UnityEngine.Transform transform, UnityEngine.Vector3 to)
        {
            this.transform = transform;
            this.from = transform.localScale;
            this.to = to;
        }

        internal override void Apply(float t)
        {
            transform.localScale = from + (to - from) * t;
        }
    }

    internal class RotateTweener : Tweener
    {
        private readonly UnityEngine.Transform transform;
        private readonly UnityEngine.Vector3 endValue;
        private readonly RotateMode mode;
        private readonly UnityEngine.Quaternion from;

        public RotateTweener(UnityEngine.Transform transform, UnityEngine.Vector3 endValue, RotateMode mode)
        {
            this.transform = transform;
            this.endValue = endValue;
            this.mode = mode;
            this.from = transform.rotation;
        }

        internal override void Apply(float t)
        {
            switch (mode)
            {
                case RotateMode.WorldAxisAdd:
                    transform.rotation = UnityEngine.Quaternion.Euler(endValue * t) * from;
                    break;
                case RotateMode.LocalAxisAdd:
                    transform.rotation = from * UnityEngine.Quaternion.Euler(endValue * t);
                    break;
                default:
                    transform.rotation = Lerp(from, UnityEngine.Quaternion.Euler(endValue), t);
                    break;
            }
        }

        /// <summary>Normalized lerp along the shorter way.</summary>
        private static UnityEngine.Quaternion Lerp(UnityEngine.Quaternion a, UnityEngine.Quaternion b, float t)
        {
            float sign = UnityEngine.Quaternion.Dot(a, b) < 0f ? -1f : 1f;
            float x = a.x + (sign * b.x - a.x) * t;
            float y = a.y + (sign * b.y - a.y) * t;
            float z = a.z + (sign * b.z - a.z) * t;
            float w = a.w + (sign * b.w - a.w) * t;
            float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            if (length <= 0f) return b;
            return new UnityEngine.Quaternion(x / length, y / length, z / length, w / length);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween tween)
        {
            if (!hooked)
            {
                hooked = true;
                // The program's EnginePlayer.OnFrame event advances the tweens here, and the first
                // tween added hooks it once. DOTween runs its tweens from its own [DOTween]
                // GameObject.
                UnityEngine.EnginePlayer.OnFrame += OnFrame;
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        private static void OnFrame()
        {
            float deltaTime = UnityEngine.Time.deltaTime;
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Advance(deltaTime);
            }
        }

        /// <summary>Kills every tween, completing each first when complete is true; returns how many were killed.</summary>
        public static int KillAll(bool complete = false)
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween tween in all)
            {
                tween.Kill(complete);
            }
            return all.Length;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this UnityEngine.Transform target, float endValue, float duration)
        {
            return DOScale(target, new UnityEngine.Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this UnityEngine.Transform target, UnityEngine.Vector3 endValue, float duration)
        {
            return Start(new ScaleTweener(target, endValue), target, duration);
        }

        public static Tweener DORotate(this UnityEngine.Transform target, UnityEngine.Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Start(new RotateTweener(target, endValue, mode), target, duration);
        }

        private static Tweener Start(Tweener tween, UnityEngine.Transform target, float duration)
        {
            tween.target = target;
            tween.duration = duration;
            DOTween.Add(tween);
            return tween;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// Empty in this stub; DOTween's VectorOptions carries axis-constraint and snapping settings.
    /// </summary>
    public struct VectorOptions { }
}
