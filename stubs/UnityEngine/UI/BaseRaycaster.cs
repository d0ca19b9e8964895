// Stand-in for the Unity engine (UGUI): UnityEngine.EventSystems.BaseRaycaster and the list of enabled raycasters.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract partial class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority
        {
            get { return int.MinValue; }
        }

        public virtual int renderOrderPriority
        {
            get { return int.MinValue; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RaycasterManager.AddRaycaster(this);
        }

        protected override void OnDisable()
        {
            RaycasterManager.RemoveRaycaster(this);
            base.OnDisable();
        }
    }

    /// <summary>The enabled raycasters, in the order they were enabled.</summary>
    internal static class RaycasterManager
    {
        private static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        public static void AddRaycaster(BaseRaycaster baseRaycaster)
        {
            if (!s_Raycasters.Contains(baseRaycaster))
            {
                s_Raycasters.Add(baseRaycaster);
            }
        }

        public static void RemoveRaycaster(BaseRaycaster baseRaycaster)
        {
            s_Raycasters.Remove(baseRaycaster);
        }

        /// <summary>A copy without destroyed raycasters.</summary>
        public static List<BaseRaycaster> GetRaycasters()
        {
            // UGUI's GetRaycasters hands back its shared list as it stands; this stub drops
            // destroyed raycasters from the registry and returns a copy, so changing the result
            // leaves the registry alone.
            s_Raycasters.RemoveAll(r => r == null);
            return new List<BaseRaycaster>(s_Raycasters);
        }
    }
}
