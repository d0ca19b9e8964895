/*
 * Sizes and configures the two-image mode. SetSize scales both images from ratio times scale and
 * lays out three info-bar elements from the left image's resulting size. SetPlayMode disables the
 * renderers and shows both images with full-texture UV rectangles. It then updates the label and
 * buttons, and records 1 for a matching video id.
 */
using UnityEngine;

public class ThreeD_2D : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public ThreeD_2D()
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
		// Both axes use the same scale, so ratio (16, 9) with scale 40 asks for 640 by 360 on each
		// image.
		videoPanel.leftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		videoPanel.rightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		// This line and the three below read leftVideoImgRectTransform.sizeDelta after the calls
		// above, so they must stay below them; a 640 by 360 result gives a container of 1040 by
		// 360 and a trigger of 640 by 360.
		videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x + 400f, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		// panoBtnTrigger sits 50 below half the image height and modeRect at half the height; for
		// a height of 360 that is y = -230 and y = -180.
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f - 50f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f);
	}

	public override void SetPlayMode()
	{
		videoPanel.setAllRendererDisable();
		// uvRect (0, 0, 1, 1) shows the whole texture in both images.
		videoPanel.leftVideoImg.uvRect = new Rect(0f, 0f, 1f, 1f);
		videoPanel.rightVideoImg.uvRect = new Rect(0f, 0f, 1f, 1f);
		videoPanel.leftVideoImg.enabled = true;
		videoPanel.rightVideoImg.enabled = true;
		videoInfobarPanel.currentModeText.text = "原片";
		// ThreeDMode is the only button set false.
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// Stores 1 only when a current video exists and its id equals the literal.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(1);
		}
	}
}
