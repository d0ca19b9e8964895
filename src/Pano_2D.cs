/*
 * Configures the single-renderer mode. SetSize resets two info-bar anchors to the origin.
 * SetPlayMode shows only centerOverRender with its mirror flag set, updates the label and buttons,
 * and records 2 for a matching video id.
 */
using UnityEngine;

public class Pano_2D : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public Pano_2D() : base()
	{
	}

	/// <summary>
	/// Delegates to the base implementation unchanged.
	/// </summary>
	public override void SetPanelParam()
	{
		base.SetPanelParam();
	}

	public override void SetSize(IRatio ratio, IScale scale)
	{
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
	}

	public override void SetPlayMode()
	{
		videoPanel.setAllRendererDisable();
		// Only the center renderer is enabled, and no direction flags are written to its material,
		// so those keep whatever values it already held.
		videoPanel.centerOverRender.enabled = true;
		videoPanel.centerOverRender.material.SetInt("_isMirror", 1);
		videoInfobarPanel.currentModeText.text = "360°";
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		// PanoMode is the only button set false here.
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(2);
		}
	}
}
