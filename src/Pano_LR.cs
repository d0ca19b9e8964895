/*
 * Configures the two-renderer mode that pairs the left and right over renderers with horizontal
 * flags. SetSize resets two info-bar anchors to the origin and ignores its arguments. SetPlayMode
 * disables the panel's renderers and enables both over renderers, setting only _isLeft on the left
 * one and only _isRight on the right one. It then updates the label and buttons, and records 5 for
 * a matching video id.
 */
using UnityEngine;

public class Pano_LR : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public Pano_LR() : base()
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
		// Each renderer's own material gets the mirror flag plus exactly one horizontal direction
		// flag, with all vertical flags zeroed.
		videoPanel.leftOverRender.material.SetInt("_isMirror", 1);
		videoPanel.rightOverRender.material.SetInt("_isMirror", 1);
		videoPanel.leftOverRender.material.SetInt("_isLeft", 1);
		videoPanel.leftOverRender.material.SetInt("_isRight", 0);
		videoPanel.leftOverRender.material.SetInt("_isUp", 0);
		videoPanel.leftOverRender.material.SetInt("_isDown", 0);
		videoPanel.rightOverRender.material.SetInt("_isLeft", 0);
		videoPanel.rightOverRender.material.SetInt("_isRight", 1);
		videoPanel.rightOverRender.material.SetInt("_isUp", 0);
		videoPanel.rightOverRender.material.SetInt("_isDown", 0);
		videoInfobarPanel.currentModeText.text = "360°左右";
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		// PanoLRMode is the only button set false.
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = false;
		// Stores 5 only when a current video exists and its id equals the literal.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(5);
		}
	}
}
