using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace solvodex
{
    /// <summary>
    /// The drawing target of a slate. A picture is drawn between Begin and End: image layers go
    /// to imageRenderTexture and text layers to textRenderTexture, both the size of the final
    /// texture, and End merges the two into it (text over image). A standalone target of w x h
    /// with scale s has a final texture of w*s x h*s pixels (at least 1); width and height stay
    /// w and h, the size the slate compares with when it resizes.
    /// Every draw is one quad (DrawTextureMesh) placed by the draw material: its destination rect
    /// in clip space and its source rect in UV space are computed here, e.g. the rect (0, 0, 50,
    /// 25) on a 100 x 50 surface is (-1, -1, 0, 0).
    /// </summary>
    public class SolvodexUIRenderTexture
    {
        private static Mesh _drawTextureMesh;
        private static Material _drawTextureMaterial;
        private static CommandBuffer _drawTextureCmdbuf;

        protected RenderTexture mergeRenderTexture;

        private RenderTexture _imageRenderTexture;
        private RenderTexture _textRenderTexture;
        private RenderTexture _renderTarget;

        private int _width;
        private int _height;
        private int _depth;

        // Set by SwitchDrawShaderBlendMode: false while the first layer writes its alpha
        // straight onto the cleared surface, true once later layers blend over it.
        private bool _blendOver = false;

        /// <summary>
        /// What Begin clears both surfaces to; the slate sets it to its text colour with zero
        /// alpha.
        /// </summary>
        public Color clearColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        /// <summary>
        /// For subclasses that bring their own final texture (the slate batch's tile proxy).
        /// </summary>
        protected SolvodexUIRenderTexture()
        {
        }

        public SolvodexUIRenderTexture(int w, int h, float scale)
            : this(w, h, scale, 0)
        {
        }

        public SolvodexUIRenderTexture(int w, int h, float scale, int depth)
        {
            _width = w;
            _height = h;
            _depth = depth;

            mergeRenderTexture = CreateSurface(PixelSize(w, scale), PixelSize(h, scale), "merge");
        }

        /// <summary>
        /// A unit quad, (0, 0) to (1, 1) with the same UVs; the draw material stretches it over
        /// the destination rect. Built once and shared.
        /// </summary>
        protected static Mesh DrawTextureMesh
        {
            get
            {
                if (_drawTextureMesh)
                    return _drawTextureMesh;

                _drawTextureMesh = new Mesh();

                _drawTextureMesh.vertices = new Vector3[]{
                                                new Vector3(0f, 0f, 0f),
                                                new Vector3(0f, 1f, 0f),
                                                new Vector3(1f, 1f, 0f),
                                                new Vector3(1f, 0f, 0f)
                                            };
                _drawTextureMesh.uv = new Vector2[]{
                                                new Vector2(0f, 0f),
                                                new Vector2(0f, 1f),
                                                new Vector2(1f, 1f),
                                                new Vector2(1f, 0f)
                                            };
                _drawTextureMesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
                return _drawTextureMesh;
            }
        }

        protected static Material DrawTextureMaterial
        {
            get
            {
                if (_drawTextureMaterial)
                    return _drawTextureMaterial;

                _drawTextureMaterial = new Material(Shader.Find("SolvodexUI/DrawTexture"));
                return _drawTextureMaterial;
            }
        }

        /// <summary>
        /// Records the quad with the draw material once; each draw sets the material's values and
        /// executes it.
        /// </summary>
        static CommandBuffer DrawTextureCmdbuf
        {
            get
            {
                if (_drawTextureCmdbuf != null)
                    return _drawTextureCmdbuf;

                _drawTextureCmdbuf = new CommandBuffer();
                _drawTextureCmdbuf.name = "SolvodexUIRenderTexture.DrawTextureCmdbuf";
                _drawTextureCmdbuf.DrawMesh(DrawTextureMesh, Matrix4x4.identity, DrawTextureMaterial);
                return _drawTextureCmdbuf;
            }
        }

        public virtual Rect UVRect
        {
            get
            { return new Rect(0.0f, 0.0f, 1.0f, 1.0f); }
        }

        public virtual Texture texture
        {
            get
            { return mergeRenderTexture; }
        }

        public virtual int width
        {
            get
            { return _width; }
        }

        public virtual int height
        {
            get
            { return _height; }
        }

        public virtual TextureWrapMode wrapMode
        {
            get
            { return mergeRenderTexture.wrapMode; }
        }

        public RenderTexture imageRenderTexture
        {
            get
            { return _imageRenderTexture; }
        }

        public RenderTexture textRenderTexture
        {
            get
            { return _textRenderTexture; }
        }

        /// <summary>
        /// Starts a picture of the slate's w x h rect drawn at the atlas size scale; both are
        /// already part of the final texture's pixel size, which the image and text surfaces
        /// take. The surfaces are cleared to clearColor.
        /// </summary>
        public void Begin(int w, int h, float scale)
        {
            int pw = mergeRenderTexture.width;
            int ph = mergeRenderTexture.height;
            _imageRenderTexture = ResizeSurface(_imageRenderTexture, pw, ph, "image");
            _textRenderTexture = ResizeSurface(_textRenderTexture, pw, ph, "text");

            _blendOver = false;
            ClearSurface(_textRenderTexture);
            ClearSurface(_imageRenderTexture);
        }

        /// <summary>
        /// Merges the picture into the final texture: the image surface replaces it, then the text
        /// surface is blended over.
        /// </summary>
        public virtual void End()
        {
            SetRenderTarget(mergeRenderTexture);

            Rect full = new Rect(0.0f, 0.0f, mergeRenderTexture.width, mergeRenderTexture.height);
            Rect fullUV = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

            _blendOver = false;
            DrawQuad(_imageRenderTexture, null, full, fullUV, Color.white, BlendMode.One, BlendMode.Zero, 0);
            _blendOver = true;
            DrawQuad(_textRenderTexture, null, full, fullUV, Color.white, BlendMode.SrcAlpha, BlendMode.OneMinusSrcAlpha, 0);

            _renderTarget = null;
        }

        /// <summary>
        /// Destroys the surfaces and the final texture; the target is not drawn to afterwards.
        /// </summary>
        public void Release()
        {
            DestroySurface(ref _imageRenderTexture);
            DestroySurface(ref _textRenderTexture);
            DestroySurface(ref mergeRenderTexture);
            _renderTarget = null;
        }

        /// <summary>
        /// Following draws go to rt, over its whole size.
        /// </summary>
        public void SetRenderTarget(RenderTexture rt)
        {
            _renderTarget = rt;
            Graphics.SetRenderTarget(rt);
            GL.Viewport(new Rect(0.0f, 0.0f, rt.width, rt.height));
        }

        /// <summary>
        /// With on false the draw writes its alpha straight (the first layer on a cleared
        /// surface); with on true the alpha is blended over what is there.
        /// </summary>
        public void SwitchDrawShaderBlendMode(bool on)
        {
            _blendOver = on;
        }

        /// <summary>
        /// Draws the srcUVRect part of tex over rect (pixels of the current target) tinted by
        /// color, with corners rounded by cutRadius (a fraction of the rect's shorter side).
        /// </summary>
        public void DrawTexture(Texture tex, Rect rect, Rect srcUVRect, Color color, BlendMode srcBlend, BlendMode dstBlend, float cutRadius)
        {
            DrawQuad(tex, null, rect, srcUVRect, color, srcBlend, dstBlend, cutRadius);
        }

        public void DrawTexture(Texture tex, Rect rect, Color color, BlendMode srcBlend, BlendMode dstBlend, float cutRadius)
        {
            DrawQuad(tex, null, rect, new Rect(0.0f, 0.0f, 1.0f, 1.0f), color, srcBlend, dstBlend, cutRadius);
        }

        /// <summary>
        /// Draws the product of two textures, both sampled at srcUVRect.
        /// </summary>
        public void DrawTexture(Texture tex, Texture multiplyTex, Rect rect, Rect srcUVRect, Color color, BlendMode srcBlend, BlendMode dstBlend)
        {
            DrawQuad(tex, multiplyTex, rect, srcUVRect, color, srcBlend, dstBlend, 0);
        }

        /// <summary>
        /// Draws the sprite's part of its texture over rect; e.g. a 64 x 32 sprite at (64, 0) of
        /// a 128 x 64 texture samples the UV rect (0.5, 0, 0.5, 0.5). The sprite is stretched
        /// whole (no sliced borders), so pixelsPerUnit does not change it.
        /// </summary>
        public void DrawSprite(Sprite sprite, Rect rect, Color color, BlendMode srcBlend, BlendMode dstBlend, float pixelsPerUnit)
        {
            Texture tex = sprite.texture;
            Rect sr = sprite.rect;
            Rect uv = new Rect(sr.x / tex.width, sr.y / tex.height, sr.width / tex.width, sr.height / tex.height);

            DrawQuad(tex, null, rect, uv, color, srcBlend, dstBlend, 0);
        }

        /// <summary>
        /// Text is not drawn: laying glyphs out from the font needs the engine's text generator
        /// (TextGenerator), which the engine stand-in does not have.
        /// </summary>
        public void DrawText(FontData fontData, string text, Color color, Rect rect, float pixelsPerUnit, int characterSpacing)
        {
        }

        /// <summary>
        /// rect in pixels of the current target to clip space (xMin, yMin, xMax, yMax), -1 to 1.
        /// </summary>
        Vector4 PixelsToClip(Rect rect)
        {
            float w = _renderTarget.width;
            float h = _renderTarget.height;
            return new Vector4(rect.xMin / w * 2.0f - 1.0f,
                               rect.yMin / h * 2.0f - 1.0f,
                               rect.xMax / w * 2.0f - 1.0f,
                               rect.yMax / h * 2.0f - 1.0f);
        }

        void DrawQuad(Texture tex, Texture multiplyTex, Rect rect, Rect srcUVRect, Color color, BlendMode srcBlend, BlendMode dstBlend, float cutRadius)
        {
            if (_renderTarget == null)
            {
                Debug.Log("SolvodexUIRenderTexture: draw with no render target, skipped.");
                return;
            }

            Material m = DrawTextureMaterial;
            m.SetTexture("_MainTex", tex);
            m.SetTexture("_MultiplyTex", multiplyTex);
            m.SetInt("_Multiply", multiplyTex != null ? 1 : 0);
            m.SetVector("_Color", new Vector4(color.r, color.g, color.b, color.a));
            m.SetVector("_DstRect", PixelsToClip(rect));
            m.SetVector("_SrcRect", new Vector4(srcUVRect.xMin, srcUVRect.yMin, srcUVRect.xMax, srcUVRect.yMax));
            m.SetVector("_RectSize", new Vector4(rect.width, rect.height, 0.0f, 0.0f));
            m.SetFloat("_CutRadius", cutRadius);
            m.SetInt("_SrcBlend", (int)srcBlend);
            m.SetInt("_DstBlend", (int)dstBlend);
            m.SetInt("_SrcAlphaBlend", (int)BlendMode.One);
            m.SetInt("_DstAlphaBlend", (int)(_blendOver ? BlendMode.OneMinusSrcAlpha : BlendMode.Zero));

            Graphics.ExecuteCommandBuffer(DrawTextureCmdbuf);
        }

        /// <summary>
        /// Fills the whole surface with clearColor, alpha included.
        /// </summary>
        void ClearSurface(RenderTexture surface)
        {
            SetRenderTarget(surface);
            DrawQuad(null, null, new Rect(0.0f, 0.0f, surface.width, surface.height), new Rect(0.0f, 0.0f, 1.0f, 1.0f),
                     clearColor, BlendMode.One, BlendMode.Zero, 0);
        }

        static int PixelSize(int size, float scale)
        {
            return Mathf.Max(1, (int)(size * scale));
        }

        RenderTexture CreateSurface(int w, int h, string name)
        {
            RenderTexture rt = new RenderTexture(w, h, _depth);
            rt.name = "SolvodexUIRenderTexture." + name;
            rt.wrapMode = TextureWrapMode.Clamp;
            return rt;
        }

        /// <summary>
        /// rt when it already has the size w x h, else a new surface in its place.
        /// </summary>
        RenderTexture ResizeSurface(RenderTexture rt, int w, int h, string name)
        {
            if (rt != null && rt.width == w && rt.height == h)
                return rt;

            DestroySurface(ref rt);
            return CreateSurface(w, h, name);
        }

        static void DestroySurface(ref RenderTexture rt)
        {
            if (rt != null)
                Object.Destroy(rt);
            rt = null;
        }
    }
}
