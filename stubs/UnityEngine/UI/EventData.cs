// Stand-in for the Unity engine (UGUI): UnityEngine.EventSystems event data — BaseEventData, PointerEventData, RaycastResult.
namespace UnityEngine.EventSystems
{
    public abstract partial class AbstractEventData
    {
    }

    public partial class BaseEventData : AbstractEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }
    }

    /// <summary>
    /// One pointer's state. The game reads position; the rest is what an input module (or the
    /// start) fills in when it delivers enter/exit/down/up/click/drag.
    /// </summary>
    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            position = Vector2.zero;
            pressPosition = Vector2.zero;
            button = InputButton.Left;
        }

        public GameObject pointerEnter { get; set; }

        public GameObject pointerPress { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public RaycastResult pointerPressRaycast { get; set; }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }

        public InputButton button { get; set; }
    }

    /// <summary>One hit of a raycaster; gameObject null means no hit.</summary>
    public partial struct RaycastResult
    {
        private GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }

        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
    }
}
