// Stand-in for the Unity engine (UGUI): UnityEngine.EventSystems.EventSystem — the current event system and RaycastAll.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;

        /// <summary>
        /// The last enabled event system; when there is none (or it was destroyed), one is made
        /// on a new object named "EventSystem".
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Current = this;
        }

        protected override void OnDisable()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
            base.OnDisable();
        }

        /// <summary>
        /// Asks every enabled raycaster and sorts the hits front first: by camera depth and the
        /// raycasters' priorities, then sorting layer and order, graphic depth (higher first),
        /// distance (nearer first) and index.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<BaseRaycaster> modules = RaycasterManager.GetRaycasters();
            // Graphic depths are computed once per canvas for the whole pass.
            UnityEngine.UI.GraphicRegistry.BeginDepthCache();
            try
            {
                for (int i = 0; i < modules.Count; i++)
                {
                    BaseRaycaster module = modules[i];
                    if (module == null || !module.IsActive())
                    {
                        continue;
                    }
                    module.Raycast(eventData, raycastResults);
                }
            }
            finally
            {
                UnityEngine.UI.GraphicRegistry.EndDepthCache();
            }
            raycastResults.Sort(RaycastComparer);
        }

        private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
        {
            if (lhs.module != rhs.module)
            {
                Camera lhsCamera = lhs.module != null ? lhs.module.eventCamera : null;
                Camera rhsCamera = rhs.module != null ? rhs.module.eventCamera : null;
                if (lhsCamera != null && rhsCamera != null && lhsCamera.depth != rhsCamera.depth)
                {
                    return rhsCamera.depth.CompareTo(lhsCamera.depth);
                }
                int lhsSort = lhs.module != null ? lhs.module.sortOrderPriority : 0;
                int rhsSort = rhs.module != null ? rhs.module.sortOrderPriority : 0;
                if (lhsSort != rhsSort)
                {
                    return rhsSort.CompareTo(lhsSort);
                }
                int lhsRender = lhs.module != null ? lhs.module.renderOrderPriority : 0;
                int rhsRender = rhs.module != null ? rhs.module.renderOrderPriority : 0;
                if (lhsRender != rhsRender)
                {
                    return rhsRender.CompareTo(lhsRender);
                }
            }
            if (lhs.sortingLayer != rhs.sortingLayer)
            {
                return rhs.sortingLayer.CompareTo(lhs.sortingLayer);
            }
            if (lhs.sortingOrder != rhs.sortingOrder)
            {
                return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
            }
            if (lhs.depth != rhs.depth && lhs.module == rhs.module)
            {
                return rhs.depth.CompareTo(lhs.depth);
            }
            if (lhs.distance != rhs.distance)
            {
                return lhs.distance.CompareTo(rhs.distance);
            }
            return lhs.index.CompareTo(rhs.index);
        }
    }
}
