/*
 * Slate component that draws one TextureLayer from a texture and a tint color, with the layer kept
 * in a public serialized field. The layer list is rebuilt in Start, so it is set up once per
 * component lifetime rather than on each enable.
 */
using UnityEngine;
using solvodex;

namespace solvodex
{
[AddComponentMenu("SolvodexUI/RawImage")]
[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof(CanvasRenderer))]
public class SolvodexUIRawImage : SolvodexUISlate
{
	[SerializeField]
	public TextureLayer _rawImage = new TextureLayer(null, new Rect(0,0,1,1), Color.white);

	public Texture RawImage
	{
		get { return _rawImage.texture; }
		set
		{
			// Assigning the same texture still marks content dirty, so setting it again forces a
			// redraw.
			if ( value == _rawImage.texture )
			{
				MarkContentDirty();
				return;
			}
			_rawImage.texture = value;
			MarkContentDirty();
		}
	}

	public Color ImageColor
	{
		get { return _rawImage.color; }
		set
		{
			_rawImage.color = value;
			MarkContentDirty();
		}
	}

	protected override void Start()
	{
		base.Start();

		RemoveAllLayers();
		AddLayer(_rawImage);
		MarkContentDirty();
	}
}
}
