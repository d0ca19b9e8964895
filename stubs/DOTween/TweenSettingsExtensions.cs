// Stand-in for DOTween's TweenSettingsExtensions: the three settings the game chains onto a new
// tween (SetDelay, SetEase, OnComplete), each returning the tween for further chaining.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Waits <paramref name="delay"/> seconds of game time before the tween starts (and reads
        /// its start value).
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started)
            {
                t.delay = delay < 0f ? 0f : delay;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
            }
            return t;
        }

        /// <summary>
        /// Runs <paramref name="action"/> once, when the tween reaches its end value.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }
}
