/*
 * Configures the player for one mode. SetSize moves two info-bar anchors back to the origin.
 * SetPlayMode switches the video panel over to its left and right half renderers, which get
 * opposite vertical flags. It then updates the mode label and the nine mode buttons, and records
 * mode 8 when the current video's id matches the literal.
 */
using UnityEngine;

public class Half_UD : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public Half_UD()
	{
	}

	public override void SetSize(IRatio ratio, IScale scale)
	{
		// Both anchors go to (0, 0) and the ratio and scale arguments are never read, unlike the
		// ThreeD modes, which size their images from them.
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
	}

	public override void SetPlayMode()
	{
		// Runs before the enables below, so it cannot switch off the two renderers this mode
		// needs.
		videoPanel.setAllRendererDisable();
		videoPanel.leftHalfRender.enabled = true;
		videoPanel.rightHalfRender.enabled = true;
		// Both materials get the mirror flag, but the left one has only _isUp set and the right
		// one only _isDown, so the two halves carry opposite vertical flags.
		videoPanel.leftHalfRender.material.SetInt("_isMirror", 1);
		videoPanel.rightHalfRender.material.SetInt("_isMirror", 1);
		videoPanel.leftHalfRender.material.SetInt("_isLeft", 0);
		videoPanel.leftHalfRender.material.SetInt("_isRight", 0);
		videoPanel.leftHalfRender.material.SetInt("_isUp", 1);
		videoPanel.leftHalfRender.material.SetInt("_isDown", 0);
		videoPanel.rightHalfRender.material.SetInt("_isLeft", 0);
		videoPanel.rightHalfRender.material.SetInt("_isRight", 0);
		videoPanel.rightHalfRender.material.SetInt("_isUp", 0);
		videoPanel.rightHalfRender.material.SetInt("_isDown", 1);
		videoInfobarPanel.currentModeText.text = "180°上下";
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		// Only this mode's own button is set false; the other eight are set true.
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// The null test comes first so currentVideo.id is never read from a null video; 8 is
		// stored only when the id equals the literal.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(8);
		}
	}
}
