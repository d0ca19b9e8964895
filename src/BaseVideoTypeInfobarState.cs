/*
 * Switches infobar controls between panoramic and 3D video layouts. SetParam fetches the infobar
 * and video panels; each subclass's OnStateEnter then sets the same buttons, recommendation
 * markers, barrage container and ad marker to opposite values, and neither exit hook undoes
 * anything, so the last state entered decides the layout.
 */
using UnityEngine;

public class BaseVideoTypeInfobarState : AbstractState {
	protected VideoInfobarPanel videoInfobarPanel;
	protected VideoPanel videoPanel;

	public BaseVideoTypeInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
		videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
	}
}




public class PanoVideoTypeInfobarState : BaseVideoTypeInfobarState {
	public PanoVideoTypeInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
		// Panoramic layout: no lock button, and quality selection plus barrage in place of the
		// scale and ratio buttons.
		videoInfobarPanel.lockInfobarBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.isPanoRecommand.gameObject.EMSetActive(true);
		videoInfobarPanel.isThreeDRecommand.gameObject.EMSetActive(false);

		videoInfobarPanel.showScaleBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.showRatioBtn.gameObject.EMSetActive(false);
		videoInfobarPanel.BarrageContainer.gameObject.EMSetActive(true);
		videoInfobarPanel.showQualityBtn.gameObject.EMSetActive(true);

		// Only the panoramic state places the recenter button (at y 200, z -74, 109 by 109, tilted
		// 15 degrees about X); the 3D state leaves this transform unchanged.
		videoInfobarPanel.recenterBtn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 200f, -74f);
		videoInfobarPanel.recenterBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(109f, 109f);
		videoInfobarPanel.recenterBtn.GetComponent<RectTransform>().localRotation = Quaternion.Euler(15f, 0f, 0f);

		videoPanel.IsPanoAD.gameObject.EMSetActive(false);
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}




public class ThreeDVideoTypeInfobarState : BaseVideoTypeInfobarState {
	public ThreeDVideoTypeInfobarState()
		: base()
	{
		
	}

	public override void OnStateEnter()
	{
		// 3D layout shows lock, scale and ratio buttons and hides barrage and quality.
		videoInfobarPanel.lockInfobarBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.isPanoRecommand.gameObject.EMSetActive(false);
		videoInfobarPanel.isThreeDRecommand.gameObject.EMSetActive(true);

		videoInfobarPanel.showScaleBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.showRatioBtn.gameObject.EMSetActive(true);
		videoInfobarPanel.BarrageContainer.gameObject.EMSetActive(false);
		videoInfobarPanel.showQualityBtn.gameObject.EMSetActive(false);

		// IsPanoAD is visible only in the 3D layout.
		videoPanel.IsPanoAD.gameObject.EMSetActive(true);
	}

	public override void OnStateExit()
	{
	}

	public override void OnStateBreathe()
	{
	}

	public override void SetParam()
	{
		base.SetParam();
	}
}
