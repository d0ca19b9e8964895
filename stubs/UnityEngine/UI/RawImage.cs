// Stand-in for the Unity engine (UGUI): UnityEngine.UI.RawImage, a graphic showing a texture through a uv rectangle.
namespace UnityEngine.UI
{
    public partial class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                {
                    return;
                }
                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set
            {
                if (m_UVRect == value)
                {
                    return;
                }
                m_UVRect = value;
                SetVerticesDirty();
            }
        }

        public override Texture mainTexture
        {
            // With no texture set, this stub gives the white texture directly; Unity first falls
            // back to the material's main texture when there is one.
            get { return m_Texture != null ? m_Texture : s_WhiteTexture; }
        }

        /// <summary>One quad over the rect whose uvs are uvRect.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            Color32 color32 = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), color32, new Vector2(m_UVRect.xMin, m_UVRect.yMin));
            vh.AddVert(new Vector3(r.xMin, r.yMax), color32, new Vector2(m_UVRect.xMin, m_UVRect.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(m_UVRect.xMax, m_UVRect.yMax));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color32, new Vector2(m_UVRect.xMax, m_UVRect.yMin));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }
}
