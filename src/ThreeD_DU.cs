/*
 * Sizes and configures the two-image mode that splits the texture vertically. SetSize scales both
 * images from ratio times scale and positions info-bar elements from the left image's size.
 * SetPlayMode gives the left image the top half of the texture and the right image the bottom
 * half. It then updates the label and buttons, and records 1 for a matching video id.
 */
using UnityEngine;

public class ThreeD_DU : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public ThreeD_DU()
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
		// Width and height each take the same scale: ratio (2, 1) with scale 300 asks for 600 by
		// 300 on both images.
		videoPanel.leftVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		videoPanel.rightVideoImgRectTransform.EMSetSizeDelta(new Vector2(ratio.Ratio.x * scale.Scale, ratio.Ratio.y * scale.Scale));
		// This line and the three below read the left image's sizeDelta after it is set above, so
		// they must stay in this order; a 600 by 300 result gives a container of 1000 by 300.
		videoInfobarPanel.threeDRecommandContainer.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x + 400f, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		videoInfobarPanel.threeDBtnTrigger.GetComponent<RectTransform>().EMSetSizeDelta(new Vector2(videoPanel.leftVideoImgRectTransform.sizeDelta.x, videoPanel.leftVideoImgRectTransform.sizeDelta.y));
		// For a height of 300, panoBtnTrigger goes to y = -150 - 50 = -200 and modeRect to y =
		// -150.
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f - 50f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -videoPanel.leftVideoImgRectTransform.sizeDelta.y / 2f);
	}

	public override void SetPlayMode()
	{
		videoPanel.setAllRendererDisable();
		// With Unity's bottom-left UV origin, y 0.5 and height 0.5 select the upper half for the
		// left image, while y 0 selects the lower half for the right image.
		videoPanel.leftVideoImg.uvRect = new Rect(0f, 0.5f, 1f, 0.5f);
		videoPanel.rightVideoImg.uvRect = new Rect(0f, 0f, 1f, 0.5f);
		videoPanel.leftVideoImg.enabled = true;
		videoPanel.rightVideoImg.enabled = true;
		videoInfobarPanel.currentModeText.text = "3D下上";
		// All nine buttons are set true in this mode.
		videoInfobarPanel.ThreeDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.ThreeDLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.HalfLRMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoUDMode.GetComponent<ImmersionButton>().Enable = true;
		videoInfobarPanel.PanoLRMode.GetComponent<ImmersionButton>().Enable = true;
		// Stores 1, the same value ThreeD_2D stores, under the shared null and id check.
		if (videoInfobarPanel.currentVideo != null && (videoInfobarPanel.currentVideo.id == "本地"))
		{
			VeltaTiaEnvironment.Instance.CurrentDataEnvironment.putPlayModeSP(1);
		}
	}
}
