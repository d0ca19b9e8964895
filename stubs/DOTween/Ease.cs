// Stand-in for DOTween's Ease enum and its curves. The game names only Ease.OutQuad, which is also
// the ease a tween gets when SetEase is not called; Linear is kept as the plain reference curve.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad
    }

    internal static class EaseCurves
    {
        /// <summary>
        /// Eased progress for linear progress <paramref name="t"/> in 0..1.
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutQuad:
                default:
                    // Decelerating quadratic: fast at first, speed falling to zero at the end.
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
