// Stand-in for DOTween's uGUI shortcuts, kept under the class name the game calls statically
// (ShortcutExtensions46): DOFade on CanvasGroup / Graphic / Image, RectTransform anchor and size
// tweens, and LayoutElement.DOPreferredSize.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Builds UI property tweens: each shortcut hands TweenTicker a Tweener whose begin action
    /// stores the property's current value once the delay ends and whose apply action writes start
    /// + (end − start) × eased progress. With snapping on, Lerp rounds to a whole number, so going
    /// from 0 to 5 at eased 0.5 gives 2.5, written as 2. The Image overload reuses the Graphic one.
    /// </summary>
    public static class ShortcutExtensions46
    {
        #region Fade

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.alpha,
                t => target.alpha = Lerp(start, endValue, t)));
        }

        /// <summary>
        /// Tweens color.a; the colour's r, g, b are read again on every step.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.color.a,
                t =>
                {
                    Color color = target.color;
                    color.a = Lerp(start, endValue, t);
                    target.color = color;
                }));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOFade((Graphic)target, endValue, duration);
        }

        #endregion

        #region RectTransform

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition3D,
                t => target.anchoredPosition3D = new Vector3(
                    Lerp(start.x, endValue.x, t, snapping),
                    Lerp(start.y, endValue.y, t, snapping),
                    Lerp(start.z, endValue.z, t, snapping))));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition,
                t => target.anchoredPosition = new Vector2(
                    Lerp(start.x, endValue.x, t, snapping),
                    Lerp(start.y, endValue.y, t, snapping))));
        }

        /// <summary>
        /// Tweens anchoredPosition.x; y is read again on every step.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.anchoredPosition.x,
                t =>
                {
                    Vector2 position = target.anchoredPosition;
                    position.x = Lerp(start, endValue, t, snapping);
                    target.anchoredPosition = position;
                }));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return TweenTicker.Add(new Tweener(target, duration,
                () => start = target.sizeDelta,
                t => target.sizeDelta = new Vector2(
                    Lerp(start.x, endValue.x, t, snapping),
                    Lerp(start.y, endValue.y, t, snapping))));
        }

        #endregion

        #region LayoutElement

        /// <summary>
        /// Tweens preferredWidth (x) and preferredHeight (y) together.
        /// </summary>
        public static Tweener DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            float startWidth = 0f;
            float startHeight = 0f;
            return TweenTicker.Add(new Tweener(target, duration,
                () =>
                {
                    startWidth = target.preferredWidth;
                    startHeight = target.preferredHeight;
                },
                t =>
                {
                    target.preferredWidth = Lerp(startWidth, endValue.x, t, snapping);
                    target.preferredHeight = Lerp(startHeight, endValue.y, t, snapping);
                }));
        }

        #endregion

        private static float Lerp(float from, float to, float t, bool snapping = false)
        {
            float value = from + (to - from) * t;
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
