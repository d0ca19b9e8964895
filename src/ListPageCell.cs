/*
 * Video tile cell that shows a cover loaded over the network, a shortened title, and a play icon
 * while the gaze rests on it. Hovering the background shows the icon with the first sprite, and
 * hovering the icon itself switches to the second. Triggering the icon selects this cell's index
 * in the parent DataGrid.
 */
using Libs.Utils;
using UGUIExt;
using UnityEngine;
using UnityEngine.UI;

public class ListPageCell : AbstractCell
{
	//缓存图
	public Texture2D defaultTexture;
	public RawImage movieImg;
	public Text movieTxt;
	public Image bgTriggerImg;
	public Image playImg;
	public Sprite[] playSprites;
	
	private VideoVo _vo;

	protected override void Awake ()
	{
		playImg.gameObject.SetActive (false);
		// Plain assignment replaces any earlier background handlers, while the play icon's
		// handlers are added with +=.
		EventTriggerListener.Get (bgTriggerImg.gameObject).onEnter = __onEnter;
		EventTriggerListener.Get (bgTriggerImg.gameObject).onExit = __onExit;
		EventTriggerListener.Get (playImg.gameObject).onEnter += __onEnterPlayImg;
		EventTriggerListener.Get (playImg.gameObject).onExit += __onExitPlayImg;
		playImg.GetComponent<TriggerController> ().listener = __onClick;
	}

	protected override void paintData ()
	{
		if (data == null) {
			movieImg.texture = defaultTexture;
			movieTxt.text = string.Empty;
			_vo = null;
		} else {
			_vo = data as VideoVo;
			
			// Shows the default texture while loading. A late callback from an earlier item is
			// ignored.
			movieImg.texture = defaultTexture;
			var loadVo = _vo;
			NetworkManager.Instance.LoadImg(_vo.crossImageUrl, delegate(object tex) {
				if (_vo != loadVo) return;
				movieImg.texture = tex as Texture2D;
			}, delegate {
				if (_vo != loadVo) return;
				movieImg.texture = defaultTexture;
			});


			// Titles over ten characters are cut, e.g. a 14-character name becomes its first ten
			// characters plus "...".
			if (_vo.videoName.Length > 10) {
				movieTxt.text = _vo.videoName.Substring (0, 10) + "...";
			} else {
				movieTxt.text = _vo.videoName;
			}
		}
	}

	private void __onEnter (GameObject go)
	{
		playImg.gameObject.SetActive (true);
		playImg.sprite = playSprites [0];
	}

	private void __onExit (GameObject go)
	{
		playImg.gameObject.SetActive (false);
	}

	private void __onEnterPlayImg (GameObject go)
	{
		playImg.sprite = playSprites [1];
	}

	private void __onExitPlayImg (GameObject go)
	{
		playImg.sprite = playSprites [0];
	}

	void OnDisable ()
	{
		playImg.gameObject.SetActive (false);
	}

	private void __onClick ()
	{
		transform.parent.GetComponent<DataGrid> ().selectedIndex = index;
		playImg.gameObject.SetActive (false);
	}

	public override void Reset ()
	{
		base.Reset ();
		// Clearing _vo also makes any pending cover callback return without touching the texture.
		_vo = null;
	
		if (movieImg != null) {
			movieImg.texture = defaultTexture;
		}
		
	}
}
