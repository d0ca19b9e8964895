// Stand-in for DOTween's update loop: a hidden component on a "[DOTween]" GameObject, made on the
// first tween, that advances every live tween by the frame's game time (Time.deltaTime).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenTicker : MonoBehaviour
    {
        // Time sums are compared with this slack so that a 1 s tween stepped in 0.1 s frames ends
        // on the tenth frame and not on the eleventh because of float rounding.
        private const double Epsilon = 1e-4;

        private static TweenTicker instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Registers a new tween; it gets its first tick on the ticker's next Update.
        /// </summary>
        internal static T Add<T>(T tween) where T : Tween
        {
            // A destroyed ticker (fake null, e.g. after the engine was reset) means a new world:
            // the tweens of the old one are forgotten with it.
            if (instance == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenTicker>();
            }
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Pauses the running tweens of <paramref name="target"/>; returns how many were paused.
        /// </summary>
        internal static int Pause(UnityEngine.Object target)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (!t.finished && !t.paused && ReferenceEquals(t.target, target))
                {
                    t.paused = true;
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            Tick(Time.deltaTime);
        }

        private static void Tick(float deltaTime)
        {
            if (tweens.Count == 0)
            {
                return;
            }
            // Callbacks may start new tweens; those get their first tick next frame.
            Tween[] live = tweens.ToArray();
            foreach (Tween t in live)
            {
                if (t.finished)
                {
                    continue;
                }
                if (t.target == null)
                {
                    // Target destroyed: dropped without completing.
                    t.finished = true;
                    continue;
                }
                if (t.paused)
                {
                    continue;
                }
                t.elapsed += deltaTime;
                if (!t.started)
                {
                    if (t.elapsed < t.delay - Epsilon)
                    {
                        continue;
                    }
                    t.started = true;
                    if (!Run(t, t.Begin))
                    {
                        continue;
                    }
                }
                double run = t.elapsed - t.delay;
                bool done = run >= t.duration - Epsilon;
                float progress = done ? 1f : (float)(run / t.duration);
                float eased = EaseCurves.Evaluate(t.ease, progress);
                if (!Run(t, () => t.Apply(eased)))
                {
                    continue;
                }
                if (done)
                {
                    t.finished = true;
                    if (t.onComplete != null)
                    {
                        try
                        {
                            t.onComplete();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("[DOTween] OnComplete threw: " + e);
                        }
                    }
                }
            }
            tweens.RemoveAll(t => t.finished);
        }

        // Runs a step of the tween; a step that throws drops the tween (logged) instead of
        // throwing again on every frame.
        private static bool Run(Tween t, Action step)
        {
            try
            {
                step();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("[DOTween] tween dropped: " + e);
                t.finished = true;
                return false;
            }
        }
    }
}
