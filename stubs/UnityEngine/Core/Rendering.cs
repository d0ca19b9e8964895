// Stand-in for the Unity engine: cameras, canvases, renderers, materials, shaders, textures, sprites, fonts, meshes, GL/Graphics/RenderSettings and UnityEngine.Rendering (drawing does nothing; names, sizes and properties are kept).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        public Camera()
        {
            s_All.Add(this);
        }

        /// <summary>The first enabled camera, on an active object, whose GameObject is tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c.m_Destroyed);
                foreach (var c in s_All)
                    if (c.m_Enabled && c.m_GameObject != null && c.m_GameObject.m_Tag == "MainCamera" && c.m_GameObject.activeInHierarchy) return c;
                return null;
            }
        }

        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        int pixelWidth => Screen.width;
        int pixelHeight => Screen.height;
        float aspect => (float)Screen.width / Screen.height;

        float FocalScale => 1f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        /// <summary>Simple perspective projection: screen x/y in pixels, z = distance along the view direction.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float z = local.z;
            float f = FocalScale;
            float d = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            float ndcX = local.x * f / (d * aspect);
            float ndcY = local.y * f / d;
            return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var t = transform;
            float z = position.z;
            float f = FocalScale;
            float ndcX = position.x / pixelWidth * 2f - 1f;
            float ndcY = position.y / pixelHeight * 2f - 1f;
            var local = new Vector3(ndcX * z * aspect / f, ndcY * z / f, z);
            return t.position + t.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = transform.position;
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(origin, far - origin);
        }

        /// <summary>Nothing is drawn: reports success.</summary>
        public bool RenderToCubemap(Cubemap cubemap) => true;
    }

    public partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.WorldSpace;
        public Camera worldCamera { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public partial class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        float m_Alpha = 1f;

        public Texture texture { get; private set; }

        public void SetTexture(Texture texture) => this.texture = texture;
        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;
        public void SetAlpha(float alpha) => m_Alpha = alpha;
        public float GetAlpha() => m_Alpha;
    }

    public partial class Renderer : Component
    {
        Material m_SharedMaterial;
        Material m_Instance;

        public bool enabled { get; set; } = true;

        /// <summary>The renderer's own copy of its (shared) material, made on first read.</summary>
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    var src = m_SharedMaterial;
                    m_Instance = src != null ? new Material(src) { name = src.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material (Instance)" };
                    m_SharedMaterial = m_Instance;
                }
                return m_Instance;
            }
            set
            {
                m_SharedMaterial = value;
                m_Instance = null;
            }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; m_Instance = null; }
        }
    }

    public partial class MeshRenderer : Renderer
    {
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader() { }

        /// <summary>
        /// A name never seen before gives a new Shader with that name, which is cached, so this
        /// stub never returns null for a non-null name, unlike Unity, which returns null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s.m_Destroyed)
            {
                s = new Shader { name = name };
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    /// <summary>Properties are kept in dictionaries; SetInt/SetFloat share one store as in the engine.</summary>
    public partial class Material : Object
    {
        internal readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        internal readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        internal void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (var kv in mat.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Vectors) m_Vectors[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (var kv in mat.m_Textures) m_Textures[kv.Key] = kv.Value;
        }

        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInt(string name, int value) => m_Floats[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetVector(string name, Vector4 value) => m_Vectors[name] = value;
        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Color GetColor(string name) { Color c; if (m_Colors.TryGetValue(name, out c)) return c; Vector4 v; return m_Vectors.TryGetValue(name, out v) ? (Color)v : (name == "_Color" ? Color.white : new Color(0, 0, 0, 0)); }
        public void SetTexture(string name, Texture value) => m_Textures[name] = value;
        public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
    }

    public partial class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public int anisoLevel { get; set; } = 1;
    }

    public partial class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

        /// <summary>
        /// The mipmap and linear arguments are dropped here, while in Unity they decide whether a
        /// mip chain is made and whether the texture is sampled in linear color space.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            m_Width = width;
            m_Height = height;
            this.format = format;
        }

        internal TextureFormat format;
        internal IntPtr m_NativeTexture;

        public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipmap, bool linear, IntPtr nativeTex)
            => new Texture2D(width, height, format, mipmap, linear) { m_NativeTexture = nativeTex };

        public void UpdateExternalTexture(IntPtr nativeTex) => m_NativeTexture = nativeTex;

        public void SetPixels(Color[] colors) => m_Pixels = colors == null ? null : (Color[])colors.Clone();

        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the pixels changed by SetPixels to
        /// the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Takes the size from a PNG or JPEG header; the pixels are not decoded.</summary>
        internal bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageHeader.TryGetSize(data, out w, out h)) return false;
            m_Width = w;
            m_Height = h;
            m_Pixels = null;
            return true;
        }
    }

    internal static class ImageHeader
    {
        internal static bool TryGetSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data == null) return false;
            // PNG: signature, then the IHDR chunk with big-endian width and height at offsets 16 and 20.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            // JPEG: walk the segments to the first SOFn marker.
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    int len = (data[i + 2] << 8) | data[i + 3];
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    public partial class Cubemap : Texture
    {
        /// <summary>
        /// Format and mipmap are ignored here, while Unity creates the cubemap with them.
        /// </summary>
        public Cubemap(int width, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = width;
        }
    }

    public partial class Sprite : Object
    {
        internal Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        /// <summary>
        /// pixelsPerUnit is not kept here; Unity stores it in the sprite's pixelsPerUnit and uses
        /// it to size the sprite's bounds in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                name = texture != null ? texture.name : "",
            };
        }
    }

    public partial class Font : Object
    {
    }

    public partial class Mesh : Object
    {
        /// <summary>
        /// These getters hand back the stored arrays themselves, so changing an element changes the
        /// mesh; Unity's getters return copies, which must be assigned back to take effect.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public partial struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector2 uv2;
        public Vector2 uv3;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
            uv0 = Vector2.zero,
            uv1 = Vector2.zero,
        };
    }

    public partial class GL
    {
        /// <summary>
        /// No-ops here; Unity resets its cached render state and sets the drawing viewport.
        /// </summary>
        public static void InvalidateState() { }
        public static void Viewport(Rect pixelRect) { }
    }

    public partial class Graphics
    {
        /// <summary>
        /// Both are no-ops in this stub; Unity runs the buffer's commands at once and switches the
        /// active render target.
        /// </summary>
        public static void ExecuteCommandBuffer(CommandBuffer buffer) { }
        public static void SetRenderTarget(RenderTexture rt) { }
    }

    public partial class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        DstColor = 2,
        SrcColor = 3,
        OneMinusDstColor = 4,
        SrcAlpha = 5,
        OneMinusSrcColor = 6,
        DstAlpha = 7,
        OneMinusDstAlpha = 8,
        SrcAlphaSaturate = 9,
        OneMinusSrcAlpha = 10,
    }

    /// <summary>Records nothing: there is no renderer.</summary>
    public partial class CommandBuffer
    {
        public string name { get; set; }

        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { }
    }
}
