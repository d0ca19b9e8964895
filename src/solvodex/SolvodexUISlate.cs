/*
 * A UI graphic that draws an ordered list of layers into an off-screen SolvodexUIRenderTexture and
 * shows the result as one textured quad. The layer kinds are textures, sprites, text and
 * two-texture layers. Change tracking uses two counters: MarkContentDirty raises _contentRevision,
 * and OnEndUpdateContent copies that value into _viewRevison. While the content counter is ahead,
 * LateUpdate (when AutoUpdateWhenDirty is set) or OnPopulateMesh calls UpdateContent. That method
 * resizes or allocates the buffer, draws each enabled layer between Begin and End, then marks
 * material and vertices dirty. When BatchStatic is set and a parent SolvodexUISlateBatch exists,
 * buffers are allocated and freed through it; otherwise the slate creates and releases them
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System;
using System.Collections.Generic;

using DG.Tweening;


namespace solvodex {
	/// <summary>
	/// 按钮等控件普遍包含文字、图片等子控件，这些子控件通过加入Slate，使之渲染到同一relendertexture中。
	/// Slate最终通过渲染管线绘制到当前摄像机视口下。每一次的点击事件将文字和图片层渲染到同一张貼图中完成绘制。
	/// </summary>
	[RequireComponent(typeof(CanvasRenderer))]
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[AddComponentMenu("SolvodexUI/Slate")]
	public class SolvodexUISlate : MaskableGraphic {

		#region
		[Serializable]
		public abstract class Layer {
			/// <summary>
			/// 控制图元绘制过程
			/// </summary>
			/// <param name="target">绘制目标货架</param>
			/// <param name="SlateRect">表示货架的矩形</param>
			public abstract void Draw(SolvodexUIRenderTexture target, Rect SlateRect);
			
			public float   PixelsPerUnit = 1;
			public bool    Enabled = true;
			public Rect    UVRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

			private Rect _layerRect;

			public virtual bool ColorOnly { get { return false; } }
			
			/// <summary>
			/// Maps the fractional UVRect onto the slate size, using only its width and height. For
			/// example, UVRect (0.5, 0, 0.5, 1) on a 200×50 slate gives x 100..200, y 0..50.
			/// </summary>
			protected Rect LayerRect(Rect SlateRect) {
				_layerRect.xMin = UVRect.xMin * SlateRect.width;
				_layerRect.yMin = UVRect.yMin * SlateRect.height;
				_layerRect.xMax = UVRect.xMax * SlateRect.width;
				_layerRect.yMax = UVRect.yMax * SlateRect.height;
				
				return _layerRect;
			}
		}
		
		/// <summary>
		/// 图片层
		/// </summary>
		[Serializable]
		public class TextureLayer : Layer {
			public BlendMode SrcColorBlend = BlendMode.SrcAlpha;
			public BlendMode DstColorBlend = BlendMode.OneMinusSrcAlpha;
			
			public Texture   texture = Graphic.s_WhiteTexture;
			public Color     color   = Color.white;
			public Rect      SrcUVRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);


			public float CutRadius = 0.02f;
			
			public TextureLayer(Texture tex, Rect rect, Color clr) {
				texture = tex;
				UVRect = rect;
				color = clr;
			}

			/// <summary>
			/// A layer counts as colour-only when it has no real texture: null or the shared white
			/// texture.
			/// </summary>
			public override bool ColorOnly { get { return texture == null || texture == Graphic.s_WhiteTexture; } }

			public override void Draw(SolvodexUIRenderTexture target, Rect SlateRect) {
				target.DrawTexture(
					texture == null ? Graphic.s_WhiteTexture : texture, 
					LayerRect(SlateRect),
					SrcUVRect,
					color,
					SrcColorBlend,
					DstColorBlend,CutRadius);
			}
		}
		
		/// <summary>
		/// 精灵层
		/// </summary>
		[Serializable]
		public class SpriteLayer : Layer {
			public Sprite image;
			public BlendMode SrcColorBlend = BlendMode.SrcAlpha;
			public BlendMode DstColorBlend = BlendMode.OneMinusSrcAlpha;
			
			public Color color = Color.white;
			
			public SpriteLayer(Sprite sprite, Rect rect, Color clr) {
				image = sprite;
				UVRect = rect;
				color = clr;
			}

			public override bool ColorOnly { get { return image == null; } }

			public override void Draw(SolvodexUIRenderTexture target, Rect SlateRect) {
				// A sprite layer with no sprite or sprite texture falls back to a plain white quad
				// in the layer colour.
				if (image == null || image.texture == null) {
					target.DrawTexture(
						Graphic.s_WhiteTexture,
						LayerRect(SlateRect),
						color,
						SrcColorBlend,
						DstColorBlend,0);
					return;
				}

				// The PixelsPerUnit set by DrawContent is scaled by 100 here; for example, 1.5
				// becomes 150.
				target.DrawSprite(
					image,
					LayerRect(SlateRect),
					color,
					SrcColorBlend,
					DstColorBlend,
					PixelsPerUnit * 100f
				);
			}
		}
		
		/// <summary>
		/// 文字层
		/// </summary>
		[Serializable]
		public class TextLayer : Layer {
			private Font _Font;
			public Font Font {
				get {
					// Loaded lazily from Resources on first access. If the load returns null, the
					// field stays null and the load is retried on the next access.
					if (_Font == null) {
						_Font = Resources.Load<Font>("font/FZLanTingHei_GBK");
					}
					
					return _Font;
				}
			}
			
			[Multiline] public string      Text = "label";
			public Color     FontColor = Color.black;
			public FontStyle FontStyle;
			public int       FontSize;
			public int       CharacterSpacing;
			public float     LineSpacing = 1.0f;
			public TextAnchor        FontAlignment = TextAnchor.MiddleCenter;
			public bool              RichText      = false;
			public HorizontalWrapMode FontHorizontalOverflow;
			public VerticalWrapMode   FontVerticalOverflow;
			
			public bool    Shadow = true;
			public Color   ShaodowColor = Color.grey;
			public Vector2 ShaodowOffset = new Vector2(1, 1);
			
			protected FontData _fontData      = FontData.defaultFontData;

			public override bool ColorOnly { get { return Text == null || Text == string.Empty || Font == null; } }

			public override void Draw(SolvodexUIRenderTexture target, Rect SlateRect) {
				// Null or empty text draws nothing, not even its shadow.
				if (Text == null || Text == string.Empty) { return; }
				
				//此处不应频繁分配内存
				_fontData.lineSpacing      = LineSpacing;
				_fontData.font             = Font;
				_fontData.fontStyle        = FontStyle;
				_fontData.fontSize         = FontSize;
				_fontData.richText         = RichText;
				_fontData.verticalOverflow   = FontVerticalOverflow;
				_fontData.horizontalOverflow = FontHorizontalOverflow;
				_fontData.alignment          = FontAlignment;

				// The shadow is drawn first, so the main text lands over it. Its rect is offset by
				// +x and −y; with the default (1, 1), x grows by 1 and y shrinks by 1.
				if (Shadow) {
					Rect shadowRect = LayerRect(SlateRect);
					shadowRect.x += ShaodowOffset.x;
					shadowRect.y -= ShaodowOffset.y;
					target.DrawText(_fontData, Text, ShaodowColor, shadowRect, PixelsPerUnit, CharacterSpacing);
				}

				target.DrawText(_fontData, Text, FontColor, LayerRect(SlateRect), PixelsPerUnit, CharacterSpacing);
			}
		}

		[Serializable]
		public class MultiplyTextureLayer : Layer {
			public BlendMode SrcColorBlend = BlendMode.SrcAlpha;
			public BlendMode DstColorBlend = BlendMode.OneMinusSrcAlpha;
			
			public Texture matexture = Graphic.s_WhiteTexture;
			public Texture mitexture = Graphic.s_WhiteTexture;
			public Color     color = Color.white;
			public Rect      SrcUVRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

			public MultiplyTextureLayer(Texture matex, Texture mitex, Rect rect, Color clr) {
				matexture = matex;
				mitexture = mitex;
				UVRect = rect;
				color = clr;
			}

			/// <summary>
			/// Colour-only only when both textures are null or white.
			/// </summary>
			public override bool ColorOnly {
				get {
					return (matexture == null || matexture == Graphic.s_WhiteTexture) &&
					       (mitexture == null || mitexture == Graphic.s_WhiteTexture);
				}
			}
			
			public override void Draw(SolvodexUIRenderTexture target, Rect SlateRect) {
				target.DrawTexture(
					matexture == null ? Graphic.s_WhiteTexture : matexture,
					mitexture == null ? Graphic.s_WhiteTexture : mitexture,
					LayerRect(SlateRect),
					SrcUVRect,
					color,
					SrcColorBlend,
					DstColorBlend);
			}
		}
		
		#endregion
		
		#region public properities
		/// <summary>
		/// 渲染 Slate 的目标贴图
		/// </summary>
		public virtual SolvodexUIRenderTexture targetTexture {
			get { return _RenderTexture; }
		}

		public bool BatchStatic = true;
		#endregion

		#region protected properities

		protected SolvodexUISlate() {
			// New slates redraw themselves in LateUpdate once dirty, unless a subclass turns this
			// off.
			AutoUpdateWhenDirty = true;
		}
		/// <summary>
		/// 判断内容是否更新，从而决定是否重绘。
		/// </summary>
		protected virtual bool UpdateSlate {
			get { return  _contentRevision > _viewRevison; }
		}
		
		protected int  _contentRevision;
		protected int  _viewRevison;
		private bool _insideRebuild;
		
		protected SolvodexUIRenderTexture _RenderTexture;
		
		protected SolvodexUISlateBatch SlateBatcher {
			get {
				// Batching is skipped entirely when BatchStatic is false; the parent lookup is
				// wrapped in a ComRef, created on first use.
				if (!BatchStatic) { return null; }
				if (_slateBatch == null) {
					_slateBatch = new ComRef<SolvodexUISlateBatch>(delegate {
						return GetComponentInParent<SolvodexUISlateBatch>();
					});
				}
				
				return _slateBatch.Ref;
			}
		}
		protected ComRef<SolvodexUISlateBatch> _slateBatch;
		
		public float PixelsPerUnit {
			// Converts the serialized value into a scale relative to the canvas; the defaults of
			// 100 and 100 give 1.0.
			get { return _pixelsPerUnit / canvas.referencePixelsPerUnit; }
		}
		
		public bool    AutoUpdateWhenDirty { get; set; }
		#endregion

		#region private properities
		private List<Layer> _layers = new List<Layer>();
		
		[SerializeField] private float _pixelsPerUnit = 100;

		#endregion

		#region life cycle

		//"Reset" is for Inspector, "Awake" is for initialization
		protected override void Start() {
			base.Start();
			
			// Forces an initial draw, since the revision counters both start at 0.
			MarkContentDirty();
		}

		protected override void OnEnable() {
			base.OnEnable();

		}
		
		#endregion

		#region Event handler
		protected override void OnDestroy() {
			base.OnDestroy();
			// Returns the buffer to the batch or releases it, so a destroyed slate does not keep
			// its render texture.
			FreeRenderTexture(_RenderTexture);
			_RenderTexture = null;
		}
		
		private void LateUpdate() {			
			if (UpdateSlate && AutoUpdateWhenDirty) {
				UpdateContent(ref _RenderTexture);
			}
		}
		#endregion

		#region protected methods

		/// <summary>
		/// 判断目标贴图中是否只存在包括简单图元如：NGUI里的Label。
		/// </summary>
		private bool ColorOnly() {
			for (int i = 0; i < _layers.Count; i++) {
				if (!_layers[i].ColorOnly) { return false; }
			}
			return true;
		}

		/// <summary>
		/// 计算目标纹理的大小
		/// </summary>
		/// <param name="w">宽度</param>
		/// <param name="h">长度</param>
		private void CalculateTargetSize(ref int w, ref int h) {
			// Only an existing, active batch may adjust the size used to decide whether to
			// reallocate.
			if (SlateBatcher != null && SlateBatcher.Active) {
				SlateBatcher.ModifySize(ref w, ref h);
			}
		}
		
		/// <summary>
		/// 调整RenderTexture分辨率
		/// </summary>
		private void ResizeRenderTexture(ref SolvodexUIRenderTexture target,  int w, int h) {
			float scale = PixelsPerUnit;
			
			// Scales UI units to buffer pixels and clamps to at least 1. For example, a 200×50
			// rect at PixelsPerUnit 1.5 gives 300×75, and a zero-width rect gives width 1.
			w = (int)(w * scale);
			h = (int)(h * scale);
			
			w = w <= 0 ? 1 : w;
			h = h <= 0 ? 1 : h;
			
			int rtWidth  = w;
			int rtHeight = h;
			CalculateTargetSize(ref rtWidth, ref rtHeight);
			
			// Reallocates only when there is no buffer or its size differs from the batch-adjusted
			// size; the old buffer is freed first.
			if (target == null || target.width != rtWidth || target.height != rtHeight) {
				if (target != null) {
					FreeRenderTexture(target);
					target = null;
				}

				target = AllocRenderTexture(w, h);
				
				//避免反复加入列表
				if(!_insideRebuild)
					SetMaterialDirty();
			}
		}
		
		/// <summary>
		/// 释放一个buffer
		/// </summary>
		/// <param name="tex">Tex.</param>
		protected void FreeRenderTexture( SolvodexUIRenderTexture tex) {
			if (tex == null) { return; }
			
			if (SlateBatcher != null) {
				SlateBatcher.Free(tex);
			} else {
				tex.Release();
			}
		}
		
		/// <summary>
		/// 分配一个buffer, 创建一个负责绘制和保存绘制结果的装配线
		/// </summary>
		/// <returns>The render texture.</returns>
		/// <param name="w">宽度</param>
		/// <param name="h">高度</param>
		protected virtual SolvodexUIRenderTexture AllocRenderTexture(int w, int h) {
			// A batch hands out space sized by its own rules; without one, a standalone buffer is
			// created with scale 1.
			if (SlateBatcher != null) { return SlateBatcher.Alloc(w, h); }
			
			return new SolvodexUIRenderTexture(w, h, atlasSizeScale, 0);
		}
		
		/// <summary>
		/// Raises the end update content event.
		/// </summary>
		protected virtual bool OnBeginUpdateContent() { return true; }
		/// <summary>
		/// Syncing the counters stops further redraws until content changes again; MarkViewDirty
		/// then makes the canvas fetch the new texture and UVs.
		/// </summary>
		protected virtual void OnEndUpdateContent(SolvodexUIRenderTexture target) {
			_viewRevison = _contentRevision;
			MarkViewDirty();
		}
		
		/// <summary>
		/// 获取目标贴图的缩放比例
		/// </summary>
		/// <value>The atlas size scale.</value>
		private float atlasSizeScale {
			get {
				if (SlateBatcher != null) { return SlateBatcher.AtlasSizeScale; }
				return 1;
			}
		}
		
		/// <summary>
		/// 重新绘制控件须显示的内容（文字、图片、图元）
		/// </summary>
		protected virtual void UpdateContent(ref SolvodexUIRenderTexture target) {
			// Subclasses can return false from OnBeginUpdateContent to skip the whole redraw; the
			// revisions then stay out of sync and the redraw is attempted again.
			if (!OnBeginUpdateContent()) { return; }
			
			// The rect size is truncated to whole units before scaling.
			int w = (int)rectTransform.rect.width;
			int h = (int)rectTransform.rect.height;
			
			//将文字和图片图元投影到一张貼图中
			// Resize or Alloc
			ResizeRenderTexture(ref target, w, h);
			
			// Only the first text layer sets the clear colour: its FontColor with alpha 0. With no
			// text layer, the buffer keeps whatever clearColor it had.
			for(int i=0; i != _layers.Count; i++) {
				if (_layers[i] is TextLayer) {					
					//用控件字体渐变淡入时的颜色做底取，好处是背景会随着文字淡入淡出而渐变
					Color color = (_layers[i] as TextLayer).FontColor;
					color.a = 0;
					target.clearColor = color;

					break;
				}
			}
			
			// Begin receives the unscaled UI size, while the buffer itself was sized in scaled
			// pixels.
			target.Begin(w, h, atlasSizeScale);
			//========================================

			DrawContent(target);

			target.End();

			//========================================
			OnEndUpdateContent(target);
		}

		/// <summary>
		/// 处理添加进顶点处理队列的前置操作,   
		/// UI系统正好在OnPopulateMesh()之前调用Material.mainTexture获取当前材质的贴图
		/// </summary>
		/// <param name="Vertex Helper">Vertex helper.</param>
		protected override void OnPopulateMesh(VertexHelper vh) {
			// Marks that the canvas rebuild is running, so MarkViewDirty and ResizeRenderTexture
			// do not re-register this graphic while it is being rebuilt.
			_insideRebuild = true;

			// Redraws here as well as in LateUpdate, so a dirty slate is current before its mesh
			// is built. A slate with no layers is never drawn.
			if (UpdateSlate && LayerCount != 0) {
				UpdateContent(ref _RenderTexture);
			}

			Rect rect = GetPixelAdjustedRect();
			Vector4 v = new Vector4(rect.x, rect.y, rect.x + rect.width, rect.y + rect.height);
			
			Color32 color = this.color;
			// Without a buffer the quad samples the full 0..1 range of the transparent default
			// texture; with one it samples the buffer's UVRect, which may be a sub-region of a
			// shared batch texture.
			Rect r = _RenderTexture == null ? new Rect(0, 0, 1, 1) : _RenderTexture.UVRect;
			vh.Clear();
			// Vertices run bottom-left, top-left, top-right, bottom-right, and the two triangles
			// 0-1-2 and 2-3-0 cover the rect.
			vh.AddVert(new Vector3(v.x, v.y), color, new Vector2(r.xMin, r.yMin));
			vh.AddVert(new Vector3(v.x, v.w), color, new Vector2(r.xMin, r.yMax));
			vh.AddVert(new Vector3(v.z, v.w), color, new Vector2(r.xMax, r.yMax));
			vh.AddVert(new Vector3(v.z, v.y), color, new Vector2(r.xMax, r.yMin));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);

			_insideRebuild = false;
		}
		
		/// <summary>
		/// 通知Graphic.基类mainTexture
		/// </summary>
		public override Texture mainTexture {
			get {
				if (_RenderTexture != null) {
					return _RenderTexture.texture;
				}

				// Falls back to a shared 2×2 fully transparent texture, so a slate shows nothing
				// until its first draw.
				return defaultTexture;
			}
		}

		private static Texture2D _defaultTexture;

		private static Texture2D defaultTexture {
			get {
				if (_defaultTexture == null) {
					_defaultTexture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
					_defaultTexture.SetPixels(new Color[]{new Color(0, 0, 0, 0), new Color(0, 0, 0, 0), new Color(0, 0, 0, 0),new Color(0, 0, 0, 0) });
					_defaultTexture.Apply();
				}
				return _defaultTexture;
			}
		}

		/// <summary>
		/// 重新计算控件大小
		/// </summary>
		public override void SetNativeSize()
		{
			Texture tex = mainTexture;
			if (tex != null)
			{
				// Sizes the rect to the current texture in pixels. That is the scaled buffer size,
				// or 2×2 before the first draw. Setting anchorMax equal to anchorMin makes
				// sizeDelta equal the final size.
				int w = Mathf.RoundToInt(tex.width);
				int h = Mathf.RoundToInt(tex.height);
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = new Vector2(w, h);
			}
		}
		
		/// <summary>
		/// 通知图形库表示控件内容已背重绘
		/// </summary>
		public virtual void MarkContentDirty() { _contentRevision++; }
		protected void MarkViewDirty() {
			//避免反复加入列表
			if (!_insideRebuild) {
				SetMaterialDirty();
				
				//这会使得OnPopulateMesh()在Canvas.willRenderCanvases中调用
				SetVerticesDirty();
			}
		}
		#endregion
		
		#region layer methods
		/// <summary>
		/// 重新以每个图层重新绘制内容
		/// </summary>
		/// <param name="target">装配线</param>
		protected virtual void DrawContent(SolvodexUIRenderTexture target)
		{
            // The drawing rect is one pixel smaller than the image buffer, with a minimum of 1;
            // for example, a 300-wide buffer gives width 299.
            int width  = target.imageRenderTexture.width  - 1;
            int height = target.imageRenderTexture.height - 1;

			if(width<=0){
				width = 1;
			}

			if(height<=0){
				height = 1;
			}
			
            Rect rect  = new Rect(0.0f, 0.0f, width, height);

			bool bDepth = true;
			for (int i = 0; i < _layers.Count; i++)
			{
				// Disabled layers are skipped entirely; the button relies on this to show one
				// image per state.
				if (_layers[i].Enabled)
				{
					// Each enabled layer's PixelsPerUnit is overwritten on every draw, so values
					// set on a layer elsewhere do not last. When batched, it is multiplied by the
					// atlas scale.
					_layers[i].PixelsPerUnit = PixelsPerUnit;
					if (SlateBatcher != null)
						_layers[i].PixelsPerUnit *= atlasSizeScale;

					// Text layers are laid out in the rect's UI units, while other layers use the
					// pixel rect of the image buffer.
					Rect slateRect = _layers[i] is TextLayer ? rectTransform.rect : rect;

					// Only the first enabled layer draws with false; every later layer passes
					// true.
					target.SwitchDrawShaderBlendMode(!bDepth);
					bDepth = false;

					// Text goes into its own buffer, separate from images.
					if (_layers[i] is TextLayer) {
						target.SetRenderTarget(target.textRenderTexture);
					} else {
						target.SetRenderTarget(target.imageRenderTexture);
					}

					_layers[i].Draw(target, slateRect);
				}
			}
		}

		/// <summary>
		/// None of the layer-list methods marks content dirty; callers must call MarkContentDirty
		/// for the change to be redrawn. The index-based methods throw for an index outside the
		/// list.
		/// </summary>
		public void AddLayer(Layer layer)
		{
			_layers.Add(layer);
		}
		
		public void InsertLayer(int index, Layer layer)
		{
			_layers.Insert(index, layer);
		}
		
		public void RemoveLayer(int index)
		{
			_layers.RemoveAt(index);
		}
		
		public void RemoveLayer(Layer layer)
		{
			_layers.Remove(layer);
		}
		
		public void RemoveAllLayers()
		{
			_layers.Clear();
		}

		public int LayerCount { get { return _layers.Count; } }

		public Layer GetLayer(int index)
		{
			return _layers[index];
		}
		#endregion
		
		protected override void OnRectTransformDimensionsChange() {
			base.OnRectTransformDimensionsChange();

			// A size change marks content dirty, so the buffer is resized and redrawn on the next
			// update.
			MarkContentDirty();
		}
	}
}
