using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Libs.Utils
{
    /// <summary>
    /// Turns the pointer (gaze) events an object receives into delegate calls with the object, so
    /// code can listen to another object's enter, exit, down and up without a component of its own.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Action<GameObject> onEnter;
        public Action<GameObject> onExit;
        public Action<GameObject> onDown;
        public Action<GameObject> onUp;

        /// <summary>
        /// The listener on go, added the first time it is asked for.
        /// </summary>
        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null)
            {
                onEnter(gameObject);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null)
            {
                onExit(gameObject);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null)
            {
                onDown(gameObject);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null)
            {
                onUp(gameObject);
            }
        }
    }
}
