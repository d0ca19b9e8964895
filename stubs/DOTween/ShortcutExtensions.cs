// Stand-in for DOTween's ShortcutExtensions: the two the game calls, DOPause(Component) (by target,
// on Graphic, CanvasGroup, RectTransform and Button) and Transform.DOScaleY.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Pauses every running tween whose target is <paramref name="target"/> and returns how
        /// many were paused. Nothing in the game resumes them.
        /// </summary>
        public static int DOPause(this Component target)
        {
            return TweenTicker.Pause(target);
        }

        /// <summary>
        /// Tweens localScale.y; x and z are left as they are on every step.
        /// </summary>
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.localScale.y,
                t =>
                {
                    Vector3 scale = target.localScale;
                    scale.y = start + (endValue - start) * t;
                    target.localScale = scale;
                }));
        }
    }
}
