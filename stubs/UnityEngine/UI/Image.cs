// Stand-in for the Unity engine (UGUI): UnityEngine.UI.Image, a graphic showing a sprite (simple or filled).
namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        public enum Origin360
        {
            Bottom = 0,
            Right = 1,
            Top = 2,
            Left = 3
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] private float m_FillAmount = 1.0f;
        [SerializeField] private int m_FillOrigin;
        [System.NonSerialized] private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                {
                    return;
                }
                m_Sprite = value;
                SetAllDirty();
            }
        }

        /// <summary>Shown instead of sprite while set.</summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set
            {
                if (m_OverrideSprite == value)
                {
                    return;
                }
                m_OverrideSprite = value;
                SetAllDirty();
            }
        }

        public Type type
        {
            get { return m_Type; }
            set
            {
                if (m_Type == value)
                {
                    return;
                }
                m_Type = value;
                SetVerticesDirty();
            }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set
            {
                m_PreserveAspect = value;
                SetVerticesDirty();
            }
        }

        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set
            {
                if (m_FillMethod == value)
                {
                    return;
                }
                m_FillMethod = value;
                SetVerticesDirty();
            }
        }

        /// <summary>The filled share, clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (m_FillAmount == clamped)
                {
                    return;
                }
                m_FillAmount = clamped;
                SetVerticesDirty();
            }
        }

        public int fillOrigin
        {
            get { return m_FillOrigin; }
            set
            {
                if (m_FillOrigin == value)
                {
                    return;
                }
                m_FillOrigin = value;
                SetVerticesDirty();
            }
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite active = overrideSprite;
                if (active != null && active.texture != null)
                {
                    return active.texture;
                }
                // With no sprite texture the stub returns the white texture at once, while Unity
                // first returns the material's main texture if it has one.
                return s_WhiteTexture;
            }
        }

        /// <summary>
        /// A quad over the rect. Filled images show only the filled share: horizontal and vertical
        /// fills cut the quad (from the left or bottom for origin 0, else from the other side);
        /// radial fills are drawn whole above zero.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            // UVs span the whole texture, unlike Unity, which maps them to the sprite's own area
            // within an atlas.
            float u0 = 0f, v0 = 0f, u1 = 1f, v1 = 1f;
            // Sliced and tiled types and preserveAspect are not applied here, so they draw the
            // same stretched quad, unlike Unity.
            if (m_Type == Type.Filled)
            {
                if (m_FillAmount <= 0f)
                {
                    return;
                }
                if (m_FillMethod == FillMethod.Horizontal)
                {
                    float w = r.width * m_FillAmount;
                    if (m_FillOrigin == 0)
                    {
                        r = new Rect(r.xMin, r.yMin, w, r.height);
                        u1 = m_FillAmount;
                    }
                    else
                    {
                        r = new Rect(r.xMax - w, r.yMin, w, r.height);
                        u0 = 1f - m_FillAmount;
                    }
                }
                else if (m_FillMethod == FillMethod.Vertical)
                {
                    float h = r.height * m_FillAmount;
                    if (m_FillOrigin == 0)
                    {
                        r = new Rect(r.xMin, r.yMin, r.width, h);
                        v1 = m_FillAmount;
                    }
                    else
                    {
                        r = new Rect(r.xMin, r.yMax - h, r.width, h);
                        v0 = 1f - m_FillAmount;
                    }
                }
            }
            Color32 color32 = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), color32, new Vector2(u0, v0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), color32, new Vector2(u0, v1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(u1, v1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color32, new Vector2(u1, v0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }
}
