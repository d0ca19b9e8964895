// Stand-in for the Unity engine (UGUI): UnityEngine.UI.GraphicRaycaster, hit tests of a canvas' graphics against the pointer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// With an event camera the pointer's screen position becomes a ray from the camera and each
    /// graphic's rect is hit where the ray crosses its plane; without one (screen-space overlay)
    /// the screen position is tested as a world x/y point. Graphics that are inactive, not raycast
    /// targets, under a CanvasGroup that does not block raycasts, or behind the camera are
    /// skipped. Hits are listed front first (highest depth first).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public partial class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None = 0,
            TwoD = 1,
            ThreeD = 2,
            All = 3
        }

        [SerializeField] private bool m_IgnoreReversedGraphics = true;
        [SerializeField] private BlockingObjects m_BlockingObjects = BlockingObjects.None;
        [SerializeField] protected LayerMask m_BlockingMask = -1;

        public bool ignoreReversedGraphics
        {
            get { return m_IgnoreReversedGraphics; }
            set { m_IgnoreReversedGraphics = value; }
        }

        public BlockingObjects blockingObjects
        {
            get { return m_BlockingObjects; }
            set { m_BlockingObjects = value; }
        }

        private Canvas canvas
        {
            get { return GetComponent<Canvas>(); }
        }

        public override int sortOrderPriority
        {
            get
            {
                Canvas c = canvas;
                return c != null && c.renderMode == RenderMode.ScreenSpaceOverlay ? c.sortingOrder : base.sortOrderPriority;
            }
        }

        /// <summary>
        /// None for a screen-space overlay canvas (or a screen-space camera canvas without a
        /// camera); otherwise the canvas' world camera, else the main camera.
        /// </summary>
        public override Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay
                    || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null))
                {
                    return null;
                }
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null)
            {
                return;
            }
            IList<Graphic> graphics = GraphicRegistry.GetGraphicsForCanvas(c);
            if (graphics.Count == 0)
            {
                return;
            }

            Camera cam = eventCamera;
            Vector2 screenPosition = eventData.position;
            Ray ray = new Ray();
            if (cam != null)
            {
                ray = cam.ScreenPointToRay(screenPosition);
            }

            float hitDistance = float.MaxValue;
            if (cam != null && blockingObjects != BlockingObjects.None)
            {
                // Blocking rays here run the far minus near clip distance, while Unity divides
                // that length by the ray direction's z, so off-center rays reach less far in this
                // stub.
                float distanceToClipPlane = cam.farClipPlane - cam.nearClipPlane;
                if (blockingObjects == BlockingObjects.ThreeD || blockingObjects == BlockingObjects.All)
                {
                    RaycastHit[] hits = Physics.RaycastAll(ray, distanceToClipPlane, m_BlockingMask);
                    if (hits.Length > 0 && hits[0].distance < hitDistance)
                    {
                        hitDistance = hits[0].distance;
                    }
                }
                if (blockingObjects == BlockingObjects.TwoD || blockingObjects == BlockingObjects.All)
                {
                    RaycastHit2D[] hits = Physics2D.GetRayIntersectionAll(ray, distanceToClipPlane, m_BlockingMask);
                    if (hits.Length > 0 && hits[0].fraction * distanceToClipPlane < hitDistance)
                    {
                        hitDistance = hits[0].fraction * distanceToClipPlane;
                    }
                }
            }

            List<Graphic> hitGraphics = new List<Graphic>();
            List<Vector3> hitPoints = new List<Vector3>();
            List<float> hitDistances = new List<float>();
            for (int i = 0; i < graphics.Count; i++)
            {
                Graphic graphic = graphics[i];
                // Unlike Unity's Graphic.Raycast, this stub tests no ICanvasRaycastFilter (such as
                // a mask or an Image alpha threshold) and no culled renderer, so a graphic passes
                // on its rect alone.
                if (graphic == null || !graphic.raycastTarget || graphic.depth == -1 || IsBlockedByCanvasGroup(graphic))
                {
                    continue;
                }
                Transform t = graphic.transform;
                Vector3 worldPoint;
                float distance;
                if (cam == null)
                {
                    // In overlay mode the stub keeps reversed graphics, unlike Unity, which also
                    // drops them there when ignoreReversedGraphics is on.
                    worldPoint = new Vector3(screenPosition.x, screenPosition.y, t.position.z);
                    distance = 0f;
                }
                else
                {
                    Vector3 normal = t.forward;
                    if (ignoreReversedGraphics && Vector3.Dot(cam.transform.forward, normal) <= 0)
                    {
                        continue;
                    }
                    float facing = Vector3.Dot(normal, ray.direction);
                    if (Mathf.Abs(facing) < 1e-6f)
                    {
                        continue;
                    }
                    distance = Vector3.Dot(normal, t.position - ray.origin) / facing;
                    if (distance < 0 || distance >= hitDistance)
                    {
                        continue;
                    }
                    worldPoint = ray.origin + ray.direction * distance;
                }
                Vector3 local = t.worldToLocalMatrix.MultiplyPoint(worldPoint);
                if (!graphic.rectTransform.rect.Contains(new Vector2(local.x, local.y)))
                {
                    continue;
                }
                hitGraphics.Add(graphic);
                hitPoints.Add(worldPoint);
                hitDistances.Add(distance);
            }

            List<int> order = new List<int>();
            List<int> depths = new List<int>();
            for (int i = 0; i < hitGraphics.Count; i++)
            {
                order.Add(i);
                depths.Add(hitGraphics[i].depth);
            }
            order.Sort((a, b) => depths[a] != depths[b] ? depths[b].CompareTo(depths[a]) : a.CompareTo(b));

            foreach (int i in order)
            {
                RaycastResult result = new RaycastResult
                {
                    gameObject = hitGraphics[i].gameObject,
                    module = this,
                    distance = hitDistances[i],
                    screenPosition = screenPosition,
                    index = resultAppendList.Count,
                    depth = depths[i],
                    sortingLayer = c.sortingLayerID,
                    sortingOrder = c.sortingOrder,
                    worldPosition = hitPoints[i],
                    worldNormal = -hitGraphics[i].transform.forward
                };
                resultAppendList.Add(result);
            }
        }

        /// <summary>Whether a CanvasGroup on the graphic or above it has blocksRaycasts off.</summary>
        private static bool IsBlockedByCanvasGroup(Graphic graphic)
        {
            // Unlike Unity, the walk does not stop at a CanvasGroup with ignoreParentGroups set,
            // so a non-blocking group higher up still hides the graphic.
            for (Transform t = graphic.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
