/*
 * Hands out render targets for UI slates and packs them as tiles into a shared atlas held by a
 * SolvodexUITextureBatch that is built on first use. Alloc clamps the requested size, asks the
 * batch for a tile and wraps that tile in a TextureProxy. When the component is inactive, or the
 * atlas has no room, Alloc returns a standalone SolvodexUIRenderTexture instead. A proxy renders
 * into its own merge texture, and End copies it into its tile's area of the atlas through a shader
 * pass. Each allocated texture should go back through Free so a proxy returns its tile, and
 * counters track tile allocations, frees and fallbacks.
 */
using UnityEngine;
using System;
using UnityEngine.Rendering;

namespace solvodex
{
    [AddComponentMenu("SolvodexUI/SlateBatch")]
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public class SolvodexUISlateBatch : MonoBehaviourSingleton<SolvodexUISlateBatch>
    {
        /// <summary>
        /// A render texture whose size, UV rect, wrap mode and texture all come from its atlas
        /// tile; drawing goes to a private merge texture of the tile's size, and End copies that
        /// texture into the atlas.
        /// </summary>
        public class TextureProxy : SolvodexUIRenderTexture
        {
            /// <summary>
            /// Handed back to the batch by SolvodexUISlateBatch.Free.
            /// </summary>
            private SolvodexUITextureBatch.Tile _tile;

            CommandBuffer _drawPaddingCmdbuf;
            /// <summary>
            /// The copy quad and its material are static and shared by every proxy, and each is
            /// created on first use.
            /// </summary>
            protected static Mesh _drawPaddingMesh;
            protected static Material _drawPaddingMaterial;

            static Material _drawMipmapMaterial;
            CommandBuffer _drawMipmapCmdbuf;

            public TextureProxy(SolvodexUITextureBatch.Tile tile)
            {
                // _tile must be assigned first, because width and height below are overrides that
                // read the tile's rect.
                _tile = tile;

                // The 0 requests no depth buffer.
                mergeRenderTexture = new RenderTexture(width, height, 0);

                _drawPaddingCmdbuf = new CommandBuffer();
                _drawPaddingCmdbuf.name = "TextureProxy.DrawPaddingCmdbuf";
                // The draw is recorded once; the buffer refers to the shared material, so the
                // texture and vectors that DrawPadding sets just before execution are what the
                // draw uses.
                _drawPaddingCmdbuf.DrawMesh(DrawPaddingMesh, Matrix4x4.identity, DrawPaddingMaterial);

                _drawMipmapCmdbuf = new CommandBuffer();
                _drawMipmapCmdbuf.DrawMesh(DrawTextureMesh, Matrix4x4.identity, DrawMipmapMaterial);
            }

            /// <summary>
            /// A quad spanning -1..1 in x and y with UVs 0..1, drawn with an identity matrix so it
            /// fills the whole viewport. Unity's bool test on the mesh is false once the mesh has
            /// been destroyed, so the quad is rebuilt then.
            /// </summary>
            protected static Mesh DrawPaddingMesh
            {
                get
                {
                    if (_drawPaddingMesh)
                        return _drawPaddingMesh;

                    _drawPaddingMesh = new Mesh();

                    Vector3[] vertices = new Vector3[]{
                                            new Vector3(-1f, -1f, 0f),
                                            new Vector3(-1f,  1f, 0f),
                                            new Vector3( 1f,  1f, 0f),
                                            new Vector3( 1f, -1f, 0f)
                                        };

                    Vector2[] uvs = new Vector2[]{
                                            new Vector2(0f, 0f),
                                            new Vector2(0f, 1f),
                                            new Vector2(1f, 1f),
                                            new Vector2(1f, 0f)
                                        };

                    _drawPaddingMesh.vertices = vertices;
                    _drawPaddingMesh.uv = uvs;
                    // Two triangles, 0-1-2 and 0-2-3, split the quad along its diagonal.
                    _drawPaddingMesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
                    return _drawPaddingMesh;
                }
            }

            protected static Material DrawPaddingMaterial
            {
                get
                {
                    if (_drawPaddingMaterial)
                        return _drawPaddingMaterial;

                    _drawPaddingMaterial = new Material(Shader.Find("SolvodexUI/DrawPadding"));
                    return _drawPaddingMaterial;
                }
            }

            protected static Material DrawMipmapMaterial
            {
                get
                {
                    if (_drawMipmapMaterial != null)
                        return _drawMipmapMaterial;

                    _drawMipmapMaterial = new Material(Shader.Find("SolvodexUI/DrawMipmap"));
                    return _drawMipmapMaterial;
                }
            }

            /// <summary>
            /// Copies tex into the tile's occupied rectangle of target: the viewport is limited to
            /// that rectangle and the quad fills it, while the shader gets the rectangle's size and
            /// a scale/offset that relates it to the source size.
            /// </summary>
            void DrawPadding(Texture tex, RenderTexture target, int padding)
            {
                float texWidth = _tile.OccupiedRect.width;
                float texHeight = _tile.OccupiedRect.height;

                Graphics.SetRenderTarget(target);

                Rect viewport = new Rect();
                viewport.xMin = _tile.OccupiedRect.xMin;
                viewport.xMax = _tile.OccupiedRect.xMax;
                viewport.yMin = _tile.OccupiedRect.yMin;
                viewport.yMax = _tile.OccupiedRect.yMax;
                GL.Viewport(viewport);

                // Size and reciprocal size of the occupied rect; for example, 104x54 gives (104,
                // 54, 1/104, 1/54).
                Vector4 xVPInfo = Vector4.zero;
                xVPInfo.x = texWidth;
                xVPInfo.y = texHeight;
                xVPInfo.z = 1 / texWidth;
                xVPInfo.w = 1 / texHeight;

                // Scale is occupied size over source size, and offset is half the size difference;
                // for example, a 104x54 rect and a 100x50 source give scale (1.04, 1.08) and
                // offset (2, 2).
                Vector4 xScaleOffset = Vector4.zero;
                xScaleOffset.x = texWidth / tex.width;
                xScaleOffset.y = texHeight / tex.height;
                xScaleOffset.z = (viewport.width - tex.width) / 2.0f;
                xScaleOffset.w = (viewport.height - tex.height) / 2.0f;

                DrawPaddingMaterial.SetTexture("_MainTex", tex);
                DrawPaddingMaterial.SetVector("_ScaleOffset", xScaleOffset);
                DrawPaddingMaterial.SetVector("_VPInfo", xVPInfo);

                // Runs immediately, while the render target and viewport set above are still
                // current.
                Graphics.ExecuteCommandBuffer(_drawPaddingCmdbuf);
            }

            public SolvodexUITextureBatch.Tile TextureTile
            {
                get
                { return _tile; }
            }

            public override Rect UVRect
            {
                get
                { return _tile.UVRect; }
            }

            public IRect rect
            {
                get
                { return _tile.rect; }
            }

            public override Texture texture
            {
                get
                { return _tile.texture; }
            }

            /// <summary>
            /// Width and height come from the tile's rect, and the constructor sizes the merge
            /// texture from them.
            /// </summary>
            public override int width
            {
                get
                { return rect.width; }
            }

            public override int height
            {
                get
                { return rect.height; }
            }

            public override TextureWrapMode wrapMode
            {
                get
                { return texture.wrapMode; }
            }

            /// <summary>
            /// Lets the base finish first, then copies the merge texture into the tile's area of
            /// the atlas texture.
            /// </summary>
            public override void End()
            {
                base.End();
                DrawPadding(mergeRenderTexture, _tile.texture, _tile.Padding);
            }
        }

        /// <summary>
        /// These atlas settings are read only when batch is first built, so later changes don't
        /// affect a batch that already exists.
        /// </summary>
        [SerializeField]
        int TextureWidth = 4096;
        [SerializeField]
        int TextureHeight = 4096;
        [SerializeField]
        FilterMode FilterMode = FilterMode.Bilinear;
        [SerializeField]
        int MaxPaddingLevels = 4;
        /// <summary>
        /// Passed to the batch plus one, so the 0..8 slider becomes 1..9.
        /// </summary>
        [Range(0, 8), SerializeField]
        int AnisotropicLevel = 0;

        SolvodexUITextureBatch _batch;

        /// <summary>
        /// Builds the atlas on first access from the serialized settings.
        /// </summary>
        public SolvodexUITextureBatch batch
        {
            get
            {
                if (_batch == null)
                {
                    _batch = new SolvodexUITextureBatch(
                        new Size(TextureWidth, TextureHeight),
                        MaxPaddingLevels,
                        FilterMode, AnisotropicLevel + 1);
                }
                return _batch;
            }
        }

        /// <summary>
        /// _allocCount counts tiles handed out, _freeCount counts tiles returned, and _failedCount
        /// counts active allocations that fell back to a standalone texture; inactive allocations
        /// change none of them.
        /// </summary>
        int _allocCount = 0;
        int _freeCount = 0;
        int _failedCount = 0;

        /// <summary>
        /// Upper bound that ModifySize applies to the longer side; larger requests are scaled down
        /// and keep their aspect ratio.
        /// </summary>
        public int MaxAtlasSize = 512;

        public int AllocCount
        {
            get
            { return _allocCount; }
        }

        public int FailedCount
        {
            get
            { return _failedCount; }
        }

        public int FreeCount
        {
            get
            { return _freeCount; }
        }

        /// <summary>
        /// Number of tiles currently handed out; for example, 10 allocations and 4 frees give 6.
        /// </summary>
        public int CurrentAlloc
        {
            get
            { return _allocCount - _freeCount; }
        }

        protected override void Start()
        {
            base.Start();
            // Logs the device's copy-texture and compute-shader support once at start.
            Debug.Log("Copy Texture: " + SystemInfo.copyTextureSupport);
            Debug.Log("Compute Shader: " + SystemInfo.supportsComputeShaders);
        }

        /// <summary>
        /// Used only for standalone fallback textures, never for atlas tiles.
        /// </summary>
        public float AtlasSizeScale = 1.0f;

        /// <summary>
        /// Raises both sides to at least 1, clamps the longer side to MaxAtlasSize and derives the
        /// shorter side from the aspect ratio, e.g. 300x150 stays 300x150; truncation can turn a short side to 0
        /// when the ratio is under 1/MaxAtlasSize.
        /// </summary>
        public void ModifySize(ref int w, ref int h)
        {
            w = Mathf.Max(w, 1);
            h = Mathf.Max(h, 1);

            // For example, 1024x256 with MaxAtlasSize 512 gives scale 0.25, so w becomes 512 and h
            // becomes 128. Equal sides take the else branch.
            if (w > h)
            {
                float scale = (float)h / w;
                w = Mathf.Clamp(w, 1, MaxAtlasSize);
                h = (int)(w * scale);
            }
            else
            {
                float scale = (float)w / h;
                h = Mathf.Clamp(h, 1, MaxAtlasSize);
                w = (int)(h * scale);
            }
        }

        /// <summary>
        /// When false, Alloc skips both the atlas and ModifySize, so the standalone texture keeps
        /// the requested size.
        /// </summary>
        public bool Active = true;

        public SolvodexUIRenderTexture Alloc(int w, int h)
        {
            if (!Active)
            {
                return new SolvodexUIRenderTexture(w, h, AtlasSizeScale);
            }

            ModifySize(ref w, ref h);

            SolvodexUITextureBatch.Tile tile = batch.Alloc(w, h);

            // A null tile means the batch could not place the request.
            if (tile == null)
            {
                Debug.Log("SolvodexUISlateBatch: Alloc failed, create RenderTexture instead.");
                _failedCount++;
                return new SolvodexUIRenderTexture(w, h, AtlasSizeScale);
            }

            // Counted only on success; fallbacks go to _failedCount instead.
            _allocCount++;

            return new TextureProxy(tile);
        }

        /// <summary>
        /// Proxies give their own surfaces up and their tile back to the atlas; anything else is
        /// released directly.
        /// </summary>
        public void Free(SolvodexUIRenderTexture r)
        {
            TextureProxy proxy = r as TextureProxy;
            if (proxy == null)
            {
                r.Release();
                return;
            }

            // Only proxy frees are counted, which keeps CurrentAlloc in step with _allocCount.
            _freeCount++;

            proxy.Release();
            batch.Free(proxy.TextureTile);
        }

        /// <summary>
        /// Releases the atlas only if batch was ever accessed.
        /// </summary>
        void OnDestroy()
        {
            if (_batch != null)
                _batch.Release();
        }
    }
}
