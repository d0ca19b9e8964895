/*
 * Configures the two-renderer mode that pairs the left and right over renderers with vertical
 * flags. SetSize resets two info-bar anchors to the origin and ignores its arguments. SetPlayMode
 * disables the panel's renderers and enables the two over renderers, gives the left one _isDown
 * and the right one _isUp, then updates the label and buttons. It records 4 for a matching video
 * id.
 */
using UnityEngine;

public class Pano_DU : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public Pano_DU() : base()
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
		// Ratio and scale are not used; both anchors are placed at (0, 0).
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
	}

	public override void SetPlayMode()
	{
		// Called before the enables below so it cannot undo them.
		videoPanel.setAllRendererDisable();
		videoPanel.leftOverRender.enabled = true;
		videoPanel.rightOverRender.enabled = true;
		// In Unity, reading .material gives each renderer its own material instance, so the left
		// and right flags stay separate; the flags here are the reverse of Pano_UD's.
		videoPanel.leftOverRender.material.SetInt("_isMirror", 1);
		videoPanel.rightOverRender.material.SetInt("_isMirror", 1);
		videoPanel.leftOverRender.material.SetInt("_isLeft", 0);
		videoPanel.leftOverRender.material.SetInt("_isRight", 0);
		videoPanel.leftOverRender.material.SetInt("_isUp", 0);
		videoPanel.leftOverRender.material.SetInt("_isDown", 1);
		videoPanel.rightOverRender.material.SetInt("_isLeft", 0);
		videoPanel.rightOverRender.material.SetInt("_isRight", 0);
		videoPanel.rightOverRender.material.SetInt("_isUp", 1);
		videoPanel.rightOverRender.material.SetInt("_isDown", 0);
		videoInfobarPanel.currentModeText.text = "360°下上";
		// All nine buttons, PanoUDMode included, are set true in this mode.
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// Stores 4 under the same null and id check used by the other modes.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(4);
		}
	}
}
