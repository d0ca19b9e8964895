// Stand-in for DOTween's tween types (DG.Tweening.Tween, Tweener, TweenCallback), written from the
// game's calls: a tween is only ever created by a shortcut (DOFade, DOAnchorPos3D, ...) and then
// chained with SetDelay / SetEase / OnComplete; no caller keeps or kills one.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// What OnComplete runs when a tween ends.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// One running animation of one property of one target. It ticks on game time through
    /// <see cref="TweenTicker"/>: first the delay, then the duration, eased.
    /// </summary>
    public abstract class Tween
    {
        // The object the shortcut was called on; DOPause(target) finds the tween by it, and the
        // tween is dropped once it is destroyed.
        internal readonly UnityEngine.Object target;
        internal float delay;
        internal readonly float duration;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        // Game time this tween has run since its first tick (delay included).
        internal double elapsed;
        internal bool started;
        internal bool paused;
        internal bool finished;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration < 0f ? 0f : duration;
        }

        /// <summary>Reads the start value; called once, when the delay is over.</summary>
        internal abstract void Begin();

        /// <summary>Writes the value at eased progress <paramref name="t"/> (0 = start, 1 = end).</summary>
        internal abstract void Apply(float t);
    }

    /// <summary>
    /// A tween from the value the property has when the tween starts to a fixed end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
            : base(target, duration)
        {
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin()
        {
            begin();
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }
}
