/*
 * Sizes and configures the two-image mode that splits the texture horizontally. SetSize scales
 * both images from ratio times scale and positions info-bar elements from the left image's size.
 * SetPlayMode gives the left image the left half of the texture and the right image the right
 * half. It then updates the label and buttons, and records 0 for a matching video id.
 */
using UnityEngine;

public class ThreeD_LR : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public ThreeD_LR()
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
		// Width and height each take the same scale: ratio (4, 3) with scale 100 asks for 400 by
		// 300 on both images.
		videoPanel.leftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		videoPanel.rightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		// This line and the three below read the left image's sizeDelta after it is set above, so
		// their order matters; a 400 by 300 result gives a container of 800 by 300.
		videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x + 400f, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		// For a height of 300, panoBtnTrigger goes to y = -200 and modeRect to y = -150.
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f - 50f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f);
	}

	public override void SetPlayMode()
	{
		videoPanel.setAllRendererDisable();
		// Width 0.5 gives each image half the texture: u from 0 to 0.5 on the left, and u from 0.5
		// to 1 on the right.
		videoPanel.leftVideoImg.uvRect = new Rect(0f, 0f, 0.5f, 1f);
		videoPanel.rightVideoImg.uvRect = new Rect(0.5f, 0f, 0.5f, 1f);
		videoPanel.leftVideoImg.enabled = true;
		videoPanel.rightVideoImg.enabled = true;
		videoInfobarPanel.currentModeText.text = "3D左右";
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		// ThreeDLRMode is the only button set false.
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = false;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// Stores 0 only when a current video exists and its id equals the literal.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(0);
		}
	}
}
