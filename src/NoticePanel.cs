/*
 * Shows on-screen notices over video and live playback: short toasts that fade in and out, a
 * network dialog and a download prompt. Every frame Update moves the panel between the video
 * panel's head canvas and main canvas, based on head pitch and on whether the video view or the
 * live panel is in a locked or pano mode. SetNotice(int) maps a code to a toast or a dialog.
 * SetNotice(string) shows a toast with any text, sized to fit it. The enter and exit hooks reset
 * the children through SetDefault and switch raycast blocking on or off.
 */
using DG.Tweening;
using UnityEngine;
using Libs.Utils;
using UnityEngine.UI;

public partial class NoticePanel : BasePanel {
	public enum CommonNoticeEnum{
		NetworkAbnormal,
		NetworkData
	}

	/// <summary>
	/// The network dialog root. Cases 1 and 3 show it and case 2 hides it.
	/// </summary>
	public GameObject notice;
	public Text noticeTxt;
	public Text goonTxt;
	public Text backTxt;
	public GameObject goonBtn;
	public GameObject backBtn;
	public GameObject downloadNotice;
	public GameObject downloadConfirm;
	public GameObject downloadCancel;

	public GameObject twoDNotice;
	public Button twoDGoon;
	public Button twoDBack;

	[Header("TwoDError")]
	public Graphic twoDNetworkAbnormal;

	[Header("Error")]
	public Graphic networkAbnormal;

	[Header("TwoDNotice")]
	public Graphic twoDLoginPlease;
	public Graphic twoDFollowSuccess;
	public Graphic twoDFollowFail;
  
	[Header("Live Error")]
	public Graphic sendGiftFailed;
	public Graphic noSeed;
	public Graphic noSunny;
	public Graphic pleaseLogin;
	public Graphic mute;
	public Graphic longinOtherDevice;
	public Graphic experienceOver;
	public Graphic needGuard;
	public Graphic changeRoomFail;

	[Header("Error string")]
	public CanvasGroup errorGraphic;
	public Text graphicText;

	public Transform headCanvas;

	public LivecastTrigger livecastTrigger;

	/// <summary>
	/// Recomputed every frame from the head pitch and read only when the pitch is zero or above.
	/// </summary>
	private float yLerp;
	/// <summary>
	/// Fetched from PanelManager in Update on the first frame it is null, then cached.
	/// </summary>
	VideoPanel videoPanel;

	LCLandscapePanel livePanel;

	/// <summary>
	/// Hovering the dialog or either of its buttons sets the UIManager cursor flag to true. Nothing
	/// here sets it back to false.
	/// </summary>
	void Start() {
		EventTriggerListener.Get(notice.gameObject).onEnter += (go) => {
			SingletonManager<UIManager>.Instance.isShowCursor = true;
		};
		EventTriggerListener.Get(goonBtn.gameObject).onEnter += (go) => {
			SingletonManager<UIManager>.Instance.isShowCursor = true;
		};
		EventTriggerListener.Get(backBtn.gameObject).onEnter += (go) => {
			SingletonManager<UIManager>.Instance.isShowCursor = true;
		};
	}

	void Update() {
		// Mathf.Lerp clamps its ratio to 0..1. At pitch -22.5 the ratio is 0.5 and yLerp is -65.
		// At any pitch of 0 or more the ratio is 0 or less, so yLerp is -250.
		yLerp = Mathf.Lerp(-250, 120, GvrHead.pitchAngle / -45f);

		if (videoPanel == null) {
			videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
		}

		if (livePanel == null) {
			livePanel = SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel);
		}

		// First case: the video panel is visible and its infobar is in pano state or the display
		// is locked.
		if (videoPanel.gameObject.activeSelf && ((VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.Pano || DisplayInfobarLayer.Instance.GetState() == DisplayEnum.Lock))) {
			// Pitch 0 or above: the panel is parented to the head canvas, 0.7 forward. With yLerp
			// at -250 the local y is (-250 + 180) × 0.002 = -0.14.
			if (GvrHead.pitchAngle >= 0) {
				transform.SetParent(videoPanel.headCanvas);
				transform.localPosition = new Vector3(0, (yLerp + 180) * 0.002f, 0.7f);
				transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			else {
				// Otherwise it moves onto the main canvas. SetAsLastSibling draws it above the
				// other children, and it copies the head canvas's world rotation so it still faces
				// the viewer.
				transform.SetParent(SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel).mainCanvas);
				transform.SetAsLastSibling();
				transform.rotation = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel).headCanvas.transform.rotation;
			}
		}
		else if (livePanel.gameObject.activeSelf && livePanel.isLock) {
			if (GvrHead.pitchAngle >= 0) {
				transform.SetParent(videoPanel.headCanvas);
				transform.localPosition = new Vector3(0, (yLerp + 180) * 0.002f, 0.7f);
				transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			else {
				transform.SetParent(videoPanel.mainCanvas);
				transform.SetAsLastSibling();
				transform.rotation = videoPanel.headCanvas.transform.rotation;
			}
		}
		else {
			// Default case: it sits flat at the origin of the video main canvas, drawn last.
			transform.SetParent(videoPanel.mainCanvas);
			transform.SetAsLastSibling();
			transform.localRotation = Quaternion.Euler(0, 0, 0);
			transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	public void SendHandNotice(HandNoticeEnum handNotice) {
    
	}

	public void SendCommonNotice(CommonNoticeEnum commonNotice) {
    
	}

	public void SendLiveNotice(LiveNoticeEnum liveNotice) {

	}

	/// <summary>
	/// 普通模式通知；
	/// -4 关注失败
	/// -3 关注成功
	/// -2 请到手持模式登录
	/// -1 网络异常（2D观看视频时第二幕 同时在未播放2/3/4G通知时无法显示 出现在第一幕）
	/// 2/3/4G网络环境通知
	/// 0： 网络异常
	/// 1： 开关显示的通知
	/// 2： 关闭这个通知
	/// 手持模式弹窗通知；
	/// 4： 赠送不成功
	/// 5： 太阳币不够
	/// 6： 橄榄不够
	/// 7： 请允许登录
	/// 8： 你被禁言
	/// 9： 您的帐号在其他地方登录
	/// 10：体验券没有有效时间
	/// 11：需要守护套餐
	/// 12： 换房间失败，请返回直播间界面
	/// </summary>
	public void SetNotice(int s) {
		// Codes not listed here, such as 14 or -5, change nothing.
		switch (s) {
		case -4:
			Debug.Log("关注失败");
			// Toast pattern used by every toast case. DOPause stops fades still running on the
			// graphic, so a re-trigger is not hidden by an earlier fade-out. Alpha snaps to 0 and
			// fades in over 1 s. A second tween, delayed 2 s, fades out from 2 to 3 s and then
			// deactivates the object.
			twoDFollowFail.DOPause();
			twoDFollowFail.gameObject.SetActive(true);
			twoDFollowFail.DOFade(0, 0);
			twoDFollowFail.DOFade(1, 1);
			twoDFollowFail.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				twoDFollowFail.gameObject.SetActive(false);
			});
			break;
		case -3:
			Debug.Log("关注成功");
			twoDFollowSuccess.DOPause();
			twoDFollowSuccess.gameObject.SetActive(true);
			twoDFollowSuccess.DOFade(0, 0);
			twoDFollowSuccess.DOFade(1, 1);
			twoDFollowSuccess.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				twoDFollowSuccess.gameObject.SetActive(false);
			});
			break;
		case -2:
			Debug.Log("手持模式需要登录");
			twoDLoginPlease.DOPause();
			twoDLoginPlease.gameObject.SetActive(true);
			twoDLoginPlease.DOFade(0, 0);
			twoDLoginPlease.DOFade(1, 1);
			twoDLoginPlease.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				twoDLoginPlease.gameObject.SetActive(false);
			});
			break;
		case -1:
			twoDNetworkAbnormal.DOPause();   
			twoDNetworkAbnormal.gameObject.SetActive(true);
			twoDNetworkAbnormal.DOFade(0, 0);
			twoDNetworkAbnormal.DOFade(1, 1);
			// The network toasts use a 5 s delay, so they fade out from 5 to 6 s.
			twoDNetworkAbnormal.DOFade(0, 1).SetDelay(5).OnComplete(() => {
				twoDNetworkAbnormal.gameObject.SetActive(false);
			});
			break;
		case 0:
			// No network toast is shown while the hand panel is active.
			if (SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel).gameObject.activeSelf) {
				return;
			}
			networkAbnormal.DOPause();
			networkAbnormal.gameObject.SetActive(true);
			networkAbnormal.DOFade(0, 0);
			networkAbnormal.DOFade(1, 1);
			networkAbnormal.DOFade(0, 1).SetDelay(5).OnComplete(() => {
				networkAbnormal.gameObject.SetActive(false);
			});
			break;
		case 1:
			// Shows the network dialog and also hides any network toast still showing.
			SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.NoticePanel);
			notice.SetActive(true);
			livecastTrigger.gameObject.SetActive(true);
			goonTxt.text = "继续";
			backTxt.text = "退出";
			noticeTxt.text = "您当前的网络为 2/3/4G";
			twoDNotice.SetActive(true);
			networkAbnormal.DOPause();
			networkAbnormal.gameObject.SetActive(false);
			break;
		case 2:
			// Hides the panel, the dialog, the download prompt and the network toast. It does not
			// touch the other toasts.
			SingletonManager<PanelManager>.Instance.HidePanel(PanelType.NoticePanel);
			livecastTrigger.gameObject.SetActive(false);
			notice.SetActive(false);
			twoDNotice.SetActive(false);
			downloadNotice.SetActive(false);
			networkAbnormal.gameObject.SetActive(false);
			break;
		case 3:
			// Same dialog as case 1, but it leaves the network toast as it is.
			SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.NoticePanel);
			notice.SetActive(true);
			livecastTrigger.gameObject.SetActive(true);
			goonTxt.text = "继续";
			backTxt.text = "退出";
			noticeTxt.text = "您当前的网络为 2/3/4G";
			twoDNotice.SetActive(true);
			break;
		case 4:
			sendGiftFailed.DOPause();
			sendGiftFailed.gameObject.SetActive(true);
			sendGiftFailed.DOFade(0, 0);
			sendGiftFailed.DOFade(1, 1);
			sendGiftFailed.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				sendGiftFailed.gameObject.SetActive(false);
			});
			break;
		case 5:
			noSeed.DOPause();
			noSeed.gameObject.SetActive(true);
			noSeed.DOFade(0, 0);
			noSeed.DOFade(1, 1);
			noSeed.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				noSeed.gameObject.SetActive(false);
			});
			break;
		case 6:
			noSunny.DOPause();
			noSunny.gameObject.SetActive(true);
			noSunny.DOFade(0, 0);
			noSunny.DOFade(1, 1);
			noSunny.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				noSunny.gameObject.SetActive(false);
			});
			break;
		case 7:
			pleaseLogin.DOPause();
			pleaseLogin.gameObject.SetActive(true);
			pleaseLogin.DOFade(0, 0);
			pleaseLogin.DOFade(1, 1);
			pleaseLogin.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				pleaseLogin.gameObject.SetActive(false);
			});
			break;
		case 8:
			mute.DOPause();
			mute.gameObject.SetActive(true);
			mute.DOFade(0, 0);
			mute.DOFade(1, 1);
			mute.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				mute.gameObject.SetActive(false);
			});
			break;
		case 9:
			longinOtherDevice.DOPause();
			longinOtherDevice.gameObject.SetActive(true);
			longinOtherDevice.DOFade(0, 0);
			longinOtherDevice.DOFade(1, 1);
			longinOtherDevice.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				longinOtherDevice.gameObject.SetActive(false);
			});
			break;
		case 10:
			experienceOver.DOPause();
			experienceOver.gameObject.SetActive(true);
			experienceOver.DOFade(0, 0);
			experienceOver.DOFade(1, 1);
			experienceOver.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				experienceOver.gameObject.SetActive(false);
			});
			break;
		case 11:
			needGuard.DOPause();
			needGuard.gameObject.SetActive(true);
			needGuard.DOFade(0, 0);
			needGuard.DOFade(1, 1);
			needGuard.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				needGuard.gameObject.SetActive(false);
			});
			break;
		case 12:
			changeRoomFail.DOPause();
			changeRoomFail.gameObject.SetActive(true);
			changeRoomFail.DOFade(0, 0);
			changeRoomFail.DOFade(1, 1);
			changeRoomFail.DOFade(0, 1).SetDelay(2).OnComplete(() => {
				changeRoomFail.gameObject.SetActive(false);
			});
			break;
		case 13:
			// Shows the download prompt without filling in any dialog text.
			SingletonManager<PanelManager>.Instance.ShowPanel(PanelType.NoticePanel);
			downloadNotice.SetActive(true);

			break;
		}
	}

	public void SetNotice(string s) {
		errorGraphic.gameObject.EMSetActive(true);
		graphicText.text = s;
		// Rebuilds the text layout now, so sizeDelta.x already holds the new string's width before
		// it is read.
		LayoutRebuilder.ForceRebuildLayoutImmediate(graphicText.GetComponent<RectTransform>());
		// The background takes the text width plus 15 and keeps its own height. For example, a
		// 200-wide text gives a 215-wide background.
		errorGraphic.GetComponent<RectTransform>().sizeDelta = new Vector2(graphicText.GetComponent<RectTransform>().sizeDelta.x + 15, errorGraphic.GetComponent<RectTransform>().sizeDelta.y);
		errorGraphic.DOPause();
		errorGraphic.DOFade(0, 0);
		errorGraphic.DOFade(1, 1);
		// Same 1 s fade-in and 2 s-delayed 1 s fade-out as the coded toasts.
		errorGraphic.DOFade(0, 1).SetDelay(2).OnComplete(() => {
			errorGraphic.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Keeps the panel object itself active and hides the dialog, the trigger and most live toasts.
	/// The 2D toasts, the network toast, changeRoomFail, twoDNotice and downloadNotice are left as
	/// they are.
	/// </summary>
	public override void SetDefault() {
		gameObject.SetActive(true);
		notice.SetActive(false);
		sendGiftFailed.gameObject.SetActive(false);
		noSeed.gameObject.SetActive(false);  
		noSunny.gameObject.SetActive(false);
		livecastTrigger.gameObject.SetActive(false);

		pleaseLogin.gameObject.SetActive(false);
		mute.gameObject.SetActive(false);

		longinOtherDevice.gameObject.SetActive(false);
		experienceOver.gameObject.SetActive(false);
		needGuard.gameObject.SetActive(false);
	}

	/// <summary>
	/// All four hooks reset through SetDefault and differ only in blocksRaycasts. The immediate and
	/// animated variants behave the same. Each needs a CanvasGroup on this object.
	/// </summary>
	public override void OnEnterImmediate() {
		SetDefault();
		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	public override void OnExitImmediate() {
		SetDefault();
		GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public override void OnEnter() {
		SetDefault();
		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	public override void OnExit() {
		SetDefault();
		GetComponent<CanvasGroup>().blocksRaycasts = false;
	}


}
