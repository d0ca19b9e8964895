// Stand-in for the Unity engine (UGUI): UnityEngine.UI.Slider, a value between minValue and maxValue with onValueChanged, set by the pointer's press and drag.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Slider : Selectable, IPointerDownHandler, IDragHandler
    {
        [Serializable]
        public partial class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;

        // Each slider has its own event: listeners are never shared with a copy of the slider.
        [NonSerialized] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        /// <summary>Clamped to minValue..maxValue; a change invokes onValueChanged with the new value.</summary>
        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            UpdateDrag(eventData);
        }

        /// <summary>
        /// The value of the pointer's point across the slider's width, from minValue at its left
        /// edge to maxValue at its right: the point where the pointer's ray meets the slider (the
        /// engine projects the screen point through the event camera onto the slider's plane).
        /// </summary>
        void UpdateDrag(PointerEventData eventData)
        {
            if (!IsInteractable())
            {
                return;
            }
            Rect rect = ((RectTransform)transform).rect;
            Vector3 point = transform.InverseTransformPoint(eventData.pointerCurrentRaycast.worldPosition);
            Set(Mathf.Lerp(minValue, maxValue, (point.x - rect.xMin) / rect.width));
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = Mathf.Clamp(input, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
