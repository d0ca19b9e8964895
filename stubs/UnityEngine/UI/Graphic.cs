// Stand-in for the Unity engine (UGUI): UnityEngine.UI.Graphic, the base of every drawn UI element (colour, material, mesh rebuild, canvas, depth).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A dirty graphic rebuilds its mesh at once (there is no renderer to wait for): while it is
    /// active and enabled, SetVerticesDirty / SetMaterialDirty / SetAllDirty call OnPopulateMesh
    /// and then ModifyMesh of every IMeshModifier (BaseMeshEffect) on the same object. An inactive
    /// graphic stays dirty and is rebuilt when it is enabled again. The last built mesh is kept
    /// and read through GetMeshVertices / GetMeshIndices.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CanvasRenderer))]
    [ExecuteInEditMode]
    public abstract partial class Graphic : UIBehaviour
    {
        private static Material s_DefaultUI;
        private static Texture2D s_WhiteTextureInstance;

        /// <summary>The 4 x 4 white texture graphics draw with when they have none of their own.</summary>
        protected static Texture2D s_WhiteTexture
        {
            get
            {
                if (s_WhiteTextureInstance == null)
                {
                    s_WhiteTextureInstance = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                    s_WhiteTextureInstance.name = "UnityWhite";
                }
                return s_WhiteTextureInstance;
            }
        }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                {
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                    s_DefaultUI.name = "Default UI Material";
                }
                return s_DefaultUI;
            }
        }

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        // Rebuild state: not copied by Instantiate (a copy is rebuilt when it is enabled).
        [NonSerialized] private bool m_VertsDirty;
        [NonSerialized] private bool m_MaterialDirty;
        [NonSerialized] private bool m_InRebuild;
        [NonSerialized] private int m_RebuildCount;
        private readonly List<UIVertex> m_MeshVertices = new List<UIVertex>();
        private readonly List<int> m_MeshIndices = new List<int>();

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value)
                {
                    return;
                }
                m_Color = value;
                SetVerticesDirty();
            }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        /// <summary>The material set on the graphic, or the default UI material; null resets it.</summary>
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value)
                {
                    return;
                }
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Texture mainTexture
        {
            get { return s_WhiteTexture; }
        }

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>The nearest active and enabled Canvas on this object or above it.</summary>
        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null && found.isActiveAndEnabled)
                    {
                        return found;
                    }
                }
                return null;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer renderer = GetComponent<CanvasRenderer>();
                if (renderer == null)
                {
                    renderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return renderer;
            }
        }

        /// <summary>
        /// The draw order inside the canvas: the index of this graphic among the canvas' active
        /// graphics in hierarchy order (parents before children, siblings in order); -1 when the
        /// graphic is not active or not under a canvas.
        /// </summary>
        public int depth
        {
            get { return GraphicRegistry.GetDepth(this); }
        }

        public virtual void SetAllDirty()
        {
            m_VertsDirty = true;
            m_MaterialDirty = true;
            SetLayoutDirty();
            Rebuild();
        }

        public virtual void SetLayoutDirty()
        {
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        public virtual void SetVerticesDirty()
        {
            m_VertsDirty = true;
            Rebuild();
        }

        public virtual void SetMaterialDirty()
        {
            m_MaterialDirty = true;
            Rebuild();
        }

        /// <summary>
        /// Rebuilds what is dirty if the graphic is active. A dirtying call made from inside the
        /// rebuild (e.g. by OnPopulateMesh or a mesh effect) runs it again afterwards (a few
        /// passes at most). An exception is logged, as the engine's canvas update does.
        /// </summary>
        private void Rebuild()
        {
            if (m_InRebuild)
            {
                return;
            }
            if (!IsActive())
            {
                return;
            }
            m_InRebuild = true;
            try
            {
                for (int pass = 0; pass < 4 && (m_VertsDirty || m_MaterialDirty); pass++)
                {
                    if (m_VertsDirty)
                    {
                        m_VertsDirty = false;
                        UpdateGeometry();
                    }
                    if (m_MaterialDirty)
                    {
                        m_MaterialDirty = false;
                        UpdateMaterial();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                m_InRebuild = false;
            }
        }

        protected virtual void UpdateMaterial()
        {
            canvasRenderer.SetTexture(mainTexture);
        }

        protected virtual void UpdateGeometry()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (Component component in GetComponents<Component>())
            {
                IMeshModifier modifier = component as IMeshModifier;
                if (modifier != null)
                {
                    modifier.ModifyMesh(vh);
                }
            }
            vh.CopyTo(m_MeshVertices, m_MeshIndices);
            m_RebuildCount++;
        }

        /// <summary>The default mesh: one quad over the rect in the graphic's colour, uv 0 to 1.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            Color32 color32 = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), color32, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), color32, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color32, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color32, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>
        /// The vertices of the last built mesh (after the mesh effects), rebuilding first if the
        /// graphic is dirty and active. Not a Unity member: the stand-in's window on the mesh.
        /// </summary>
        public List<UIVertex> GetMeshVertices()
        {
            Rebuild();
            return new List<UIVertex>(m_MeshVertices);
        }

        /// <summary>The triangle indices of the last built mesh, three per triangle (see GetMeshVertices).</summary>
        public List<int> GetMeshIndices()
        {
            Rebuild();
            return new List<int>(m_MeshIndices);
        }

        /// <summary>How many times the mesh was built. Not a Unity member (see GetMeshVertices).</summary>
        public int meshRebuildCount
        {
            get { return m_RebuildCount; }
        }

        public Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }

        public virtual void SetNativeSize()
        {
        }

        /// <summary>
        /// The fade is applied at once to the CanvasRenderer's colour and alpha (which multiply
        /// color when drawn); color itself is unchanged.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha)
            {
                return;
            }
            CanvasRenderer renderer = canvasRenderer;
            Color current = renderer.GetColor();
            Color result = useRGB ? targetColor : new Color(current.r, current.g, current.b, targetColor.a);
            if (!useAlpha)
            {
                result.a = current.a;
            }
            renderer.SetColor(result);
            renderer.SetAlpha(result.a);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            GraphicRegistry.RegisterGraphic(this);
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            GraphicRegistry.UnregisterGraphic(this);
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            GraphicRegistry.UnregisterGraphic(this);
            base.OnDestroy();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            SetVerticesDirty();
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            SetAllDirty();
        }
    }
}
