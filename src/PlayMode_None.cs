/*
 * A mode with no video shown: SetPlayMode only makes the panel's renderer-disabling call, and
 * SetSize places both info-bar anchors at (0, -270), ignoring ratio and scale.
 */
using UnityEngine;

public class PlayMode_None : BaseVideoPlayMode, ISetPlayMode, ISetSize
{
	public PlayMode_None()
	{
	}

	public override void SetSize(IRatio ratio, IScale scale)
	{
		videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -270f);
		videoInfobarPanel.modeRect.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -270f);
	}

	public override void SetPlayMode()
	{
		videoPanel.setAllRendererDisable();
	}
}
