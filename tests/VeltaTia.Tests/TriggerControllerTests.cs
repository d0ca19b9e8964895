/*
 * Builds one gaze trigger on a fresh engine, feeds it pointer enter and exit events, and steps the
 * engine frame by frame to check when its listener fires. MakeTrigger sets the ring image, a fill
 * speed of 2 and a listener that counts calls, then runs one frame; Gaze and Run are the only ways
 * the tests move the trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The gaze trigger: resting the gaze fills the ring and fires the listener once; leaving first
    /// does not fire.
    /// </summary>
    public class TriggerControllerTests
    {
        /// <summary>
        /// Fixed step of 20 ms; Run(0.3f) is 15 of these.
        /// </summary>
        const float Frame = 0.02f;

        /// <summary>
        /// The count sits in a one-element array because a lambda cannot capture an out parameter;
        /// the listener and the caller share the same array.
        /// </summary>
        static TriggerController MakeTrigger(out Image ring, out int[] fired)
        {
            Engine.Reset();
            GameObject button = new GameObject("button");
            ring = new GameObject("ring").AddComponent<Image>();
            ring.transform.SetParent(button.transform, false);
            TriggerController trigger = button.AddComponent<TriggerController>();
            trigger.loadImg = ring;
            trigger.fillSpeed = 2f;
            int[] count = new int[1];
            trigger.listener += () => count[0]++;
            fired = count;
            // Runs one frame before the trigger is returned, so the first assertions see it after
            // an update.
            Engine.Step(Frame);
            return trigger;
        }

        static void Gaze(GameObject go, bool enter)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            if (enter)
            {
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
            }
            else
            {
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
            }
        }

        static void Run(float seconds)
        {
            // The small margin keeps float drift in the sum of 0.02 steps from adding one extra
            // frame, so 0.3 s runs exactly 15 steps.
            for (float t = 0f; t < seconds - 0.0001f; t += Frame)
            {
                Engine.Step(Frame);
            }
        }

        [Fact]
        public void GazeFillsTheRingThenFiresOnce()
        {
            TriggerController trigger = MakeTrigger(out Image ring, out int[] fired);
            Assert.False(ring.gameObject.activeSelf);

            Gaze(trigger.gameObject, true);
            Assert.True(ring.gameObject.activeSelf);
            Run(0.3f);
            Assert.Equal(0, fired[0]);
            // At fill speed 2 the ring gains about 0.6 in 0.3 s; it is full before 0.6 s, so the
            // next 0.3 s fires the listener.
            Assert.InRange(ring.fillAmount, 0.5f, 0.7f);

            Run(0.3f);
            Assert.Equal(1, fired[0]);
            Assert.False(ring.gameObject.activeSelf);

            // Still gazing: no second click until the gaze leaves and comes back.
            Run(1f);
            Assert.Equal(1, fired[0]);
            Gaze(trigger.gameObject, false);
            Gaze(trigger.gameObject, true);
            Run(0.6f);
            Assert.Equal(2, fired[0]);
        }

        [Fact]
        public void LeavingBeforeTheRingIsFullDoesNotFire()
        {
            TriggerController trigger = MakeTrigger(out Image ring, out int[] fired);

            Gaze(trigger.gameObject, true);
            Run(0.4f);
            // Leaving at 0.4 s, before the ring is full, hides it and resets the fill to 0.
            Gaze(trigger.gameObject, false);
            Assert.False(ring.gameObject.activeSelf);
            Assert.Equal(0f, ring.fillAmount);

            Run(1f);
            Assert.Equal(0, fired[0]);
        }

        [Fact]
        public void ImmediateTriggerFiresOnTheNextFrame()
        {
            TriggerController trigger = MakeTrigger(out Image ring, out int[] fired);
            trigger.isImmediateTrigger = true;

            Gaze(trigger.gameObject, true);
            // With isImmediateTrigger set, one frame is enough to fire, and continued gazing adds
            // no second call.
            Engine.Step(Frame);
            Assert.Equal(1, fired[0]);
            Run(0.5f);
            Assert.Equal(1, fired[0]);
        }
    }
}
