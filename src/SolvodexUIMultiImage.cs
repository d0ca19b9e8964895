/*
 * Slate component that draws one MultiplyTextureLayer built from two textures, maImage and
 * miImage; each setter marks content dirty so the change is redrawn.
 */
using UnityEngine;
using solvodex;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CanvasRenderer))]
[AddComponentMenu("SolvodexUI/MultiImage")]
public class SolvodexUIMultiImage : SolvodexUISlate
{
	[SerializeField]
	private MultiplyTextureLayer multiImage = new MultiplyTextureLayer(null, null, new Rect(0,0,1,1), Color.white);


	public Texture maImage
	{
		get { return multiImage.matexture; }
		set
		{
			multiImage.matexture = value;
			MarkContentDirty();
		}
	}

	public Texture miImage
	{
		get { return multiImage.mitexture; }
		set
		{
			multiImage.mitexture = value;
			MarkContentDirty();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Each enable rebuilds the layer list so that it holds this serialized layer.
		RemoveAllLayers();
		AddLayer(multiImage);
		MarkContentDirty();
	}
}
