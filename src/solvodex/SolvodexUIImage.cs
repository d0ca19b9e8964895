/*
 * Slate component that draws one SpriteLayer; setting RawImage or ImageColor updates that layer
 * and marks content dirty, and each OnEnable resets the layer list to this serialized layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace solvodex
{
[AddComponentMenu("SolvodexUI/Image")]
public class SolvodexUIImage : SolvodexUISlate
{
	[SerializeField]
	private SpriteLayer _image = new SpriteLayer(null, new Rect(0,0,1,1), Color.white);

	
	public Sprite RawImage
	{
		get { return _image.image; }
		set
		{
			_image.image = value;
			MarkContentDirty();
		}
	}

	public Color ImageColor
	{
		get { return _image.color; }
		set
		{
			_image.color = value;
			MarkContentDirty();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		RemoveAllLayers();
		AddLayer(_image);
		MarkContentDirty();
	}
}
}
