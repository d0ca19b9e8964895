/*
 * Configures the two-renderer mode that pairs the over renderers with vertical flags. SetSize
 * resets two info-bar anchors to the origin and ignores its arguments. SetPlayMode disables the
 * panel's renderers and enables both over renderers, giving the left one _isUp and the right one
 * _isDown. It then updates the label and buttons, and records 4 for a matching video id.
 */
using UnityEngine;

public class Pano_UD : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public Pano_UD() : base()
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
		// Each renderer's own material gets the mirror flag and one vertical flag, left _isUp and
		// right _isDown, with horizontal flags zeroed.
		videoPanel.leftOverRender.material.SetInt("_isMirror", 1);
		videoPanel.rightOverRender.material.SetInt("_isMirror", 1);
		videoPanel.leftOverRender.material.SetInt("_isLeft", 0);
		videoPanel.leftOverRender.material.SetInt("_isRight", 0);
		videoPanel.leftOverRender.material.SetInt("_isUp", 1);
		videoPanel.leftOverRender.material.SetInt("_isDown", 0);
		videoPanel.rightOverRender.material.SetInt("_isLeft", 0);
		videoPanel.rightOverRender.material.SetInt("_isRight", 0);
		videoPanel.rightOverRender.material.SetInt("_isUp", 0);
		videoPanel.rightOverRender.material.SetInt("_isDown", 1);
		videoInfobarPanel.currentModeText.text = "360°上下";
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		// PanoUDMode is the only button set false.
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// Stores 4 only when a current video exists and its id equals the literal.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(4);
		}
	}
}
