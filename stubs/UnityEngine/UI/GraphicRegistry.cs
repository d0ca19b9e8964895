// Stand-in for the Unity engine (UGUI): UnityEngine.UI.GraphicRegistry, the enabled graphics of each canvas, and graphic depth.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Graphics register while enabled. The canvas of a graphic is looked up when asked, so a
    /// graphic moved to another canvas is listed under the new one.
    /// </summary>
    public partial class GraphicRegistry
    {
        private static readonly List<Graphic> s_Graphics = new List<Graphic>();

        // Depths computed once per canvas while a raycast runs (see BeginDepthCache).
        private static Dictionary<Canvas, Dictionary<Graphic, int>> s_DepthCache;

        protected GraphicRegistry()
        {
        }

        internal static void RegisterGraphic(Graphic graphic)
        {
            if (!s_Graphics.Contains(graphic))
            {
                s_Graphics.Add(graphic);
            }
        }

        internal static void UnregisterGraphic(Graphic graphic)
        {
            s_Graphics.Remove(graphic);
        }

        /// <summary>The enabled graphics whose canvas is <paramref name="canvas"/>, in the order they were enabled.</summary>
        public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
        {
            s_Graphics.RemoveAll(g => g == null);
            List<Graphic> result = new List<Graphic>();
            if (canvas == null)
            {
                return result;
            }
            foreach (Graphic graphic in s_Graphics)
            {
                if (graphic.canvas == canvas)
                {
                    result.Add(graphic);
                }
            }
            return result;
        }

        internal static void BeginDepthCache()
        {
            s_DepthCache = new Dictionary<Canvas, Dictionary<Graphic, int>>();
        }

        internal static void EndDepthCache()
        {
            s_DepthCache = null;
        }

        internal static int GetDepth(Graphic graphic)
        {
            if (!graphic.IsActive())
            {
                return -1;
            }
            Canvas canvas = graphic.canvas;
            if (canvas == null)
            {
                return -1;
            }
            Dictionary<Graphic, int> depths = null;
            if (s_DepthCache != null && !s_DepthCache.TryGetValue(canvas, out depths))
            {
                depths = ComputeDepths(canvas);
                s_DepthCache[canvas] = depths;
            }
            if (depths == null)
            {
                depths = ComputeDepths(canvas);
            }
            int depth;
            return depths.TryGetValue(graphic, out depth) ? depth : -1;
        }

        /// <summary>Numbers the active graphics under the canvas in drawing order: parents first, then children in sibling order.</summary>
        private static Dictionary<Graphic, int> ComputeDepths(Canvas canvas)
        {
            Dictionary<Graphic, int> depths = new Dictionary<Graphic, int>();
            Stack<Transform> pending = new Stack<Transform>();
            pending.Push(canvas.transform);
            while (pending.Count > 0)
            {
                Transform t = pending.Pop();
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Graphic graphic = t.GetComponent<Graphic>();
                if (graphic != null && graphic.IsActive())
                {
                    depths[graphic] = depths.Count;
                }
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    pending.Push(t.GetChild(i));
                }
            }
            return depths;
        }
    }
}
