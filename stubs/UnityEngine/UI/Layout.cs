// Stand-in for the Unity engine (UGUI): UnityEngine.UI layout — ContentSizeFitter, LayoutElement, LayoutGroup, GridLayoutGroup, LayoutRebuilder.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public partial class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2
        }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set
            {
                m_HorizontalFit = value;
                LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
            }
        }

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set
            {
                m_VerticalFit = value;
                LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            LayoutRebuilder.MarkLayoutForRebuild(GetComponent<RectTransform>());
        }

        /// <summary>
        /// Sets sizeDelta on each fitted axis, width first so that the height is measured at the
        /// new width. Preferred size: a LayoutElement's preferred value if set (0 or more), else
        /// the Text on this object, else the first active Text below it. MinSize is taken as 0.
        /// </summary>
        internal void Fit()
        {
            if (!IsActive())
            {
                return;
            }
            RectTransform rect = GetComponent<RectTransform>();
            if (m_HorizontalFit != FitMode.Unconstrained)
            {
                float width = m_HorizontalFit == FitMode.PreferredSize ? PreferredSize(0) : 0f;
                Vector2 size = rect.sizeDelta;
                rect.sizeDelta = new Vector2(width, size.y);
            }
            if (m_VerticalFit != FitMode.Unconstrained)
            {
                float height = m_VerticalFit == FitMode.PreferredSize ? PreferredSize(1) : 0f;
                Vector2 size = rect.sizeDelta;
                rect.sizeDelta = new Vector2(size.x, height);
            }
        }

        private float PreferredSize(int axis)
        {
            LayoutElement element = GetComponent<LayoutElement>();
            if (element != null && element.enabled && !element.ignoreLayout)
            {
                float preferred = axis == 0 ? element.preferredWidth : element.preferredHeight;
                if (preferred >= 0)
                {
                    return preferred;
                }
            }
            Text text = GetComponent<Text>();
            if (text == null || !text.enabled)
            {
                text = GetComponentInChildren<Text>();
            }
            if (text == null)
            {
                return 0f;
            }
            return axis == 0 ? text.preferredWidth : text.preferredHeight;
        }
    }

    /// <summary>Sizes an item wants in a layout; -1 means not set.</summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public partial class LayoutElement : UIBehaviour
    {
        [SerializeField] private bool m_IgnoreLayout = false;
        [SerializeField] private float m_PreferredWidth = -1;
        [SerializeField] private float m_PreferredHeight = -1;

        public virtual bool ignoreLayout
        {
            get { return m_IgnoreLayout; }
            set { m_IgnoreLayout = value; }
        }

        public virtual float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { m_PreferredWidth = value; }
        }

        public virtual float preferredHeight
        {
            get { return m_PreferredHeight; }
            set { m_PreferredHeight = value; }
        }
    }

    /// <summary>The base of the layout groups; the groups here keep their settings and do not move children.</summary>
    [DisallowMultipleComponent]
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class LayoutGroup : UIBehaviour
    {
    }

    public partial class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] protected int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }
    }

    /// <summary>
    /// The layout pass in small: content size fitters. A changed Text or fitter refits its own
    /// rect at once; ForceRebuildLayoutImmediate refits every fitter in the rect's subtree,
    /// children first.
    /// </summary>
    public partial class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
            {
                return;
            }
            List<ContentSizeFitter> fitters = new List<ContentSizeFitter>();
            Collect(layoutRoot, fitters);
            for (int i = fitters.Count - 1; i >= 0; i--)
            {
                fitters[i].Fit();
            }
        }

        private static void Collect(Transform t, List<ContentSizeFitter> fitters)
        {
            ContentSizeFitter fitter = t.GetComponent<ContentSizeFitter>();
            if (fitter != null)
            {
                fitters.Add(fitter);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), fitters);
            }
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null)
            {
                return;
            }
            ContentSizeFitter fitter = rect.GetComponent<ContentSizeFitter>();
            if (fitter != null)
            {
                fitter.Fit();
            }
        }
    }
}
