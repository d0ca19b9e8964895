/*
 * Runs a gaze-and-dwell trigger for an info bar. While the gaze is on the object and the paired
 * ImmersionButton is enabled, it fires listener at once, on a finished touch, or once a radial
 * loading image has filled.
 */
using System;
using Libs.Core;
using Libs.Utils;
using UnityEngine;
using UnityEngine.UI;

public class InfobarTriggerController : TriggerController
{
	private ImmersionButton immersionButton;

	public override void Start ()
	{
		if (!isImmediateTrigger && loadImg != null) {
			loadImg.type = Image.Type.Filled;
			loadImg.fillMethod = Image.FillMethod.Radial360;
			loadImg.fillOrigin = (int)Image.Origin360.Top;
			loadImg.fillAmount = 0;
			loadImg.raycastTarget = false;
			loadImg.gameObject.SetActive(false);
		}

		// A fallback loading image is used as it is, without the fill setup above.
		if (loadImg == null){
			loadImg = VeltaTiaResourceManager.Instance.loadImg.GetComponent<Image>();
		}
		
		immersionButton = GetComponent<ImmersionButton>();
		
		EventTriggerListener.Get (gameObject).onEnter += __onGazeEnter;
		EventTriggerListener.Get (gameObject).onExit += __onGazeExit;
	}
	
	public override void Update ()
	{
		if (immersionButton != null) {
			if (immersionButton.Enable) {
				isenable = true;
			} else {
				isenable = false;
			}
		}

		if (enter && isenable) {
			if (isImmediateTrigger) {
				enter = false;
				if (listener != null)
					listener ();
				return;
			}else{
				if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase == TouchPhase.Ended){
						enter = false;
						loadImg.gameObject.SetActive(false);
						if (listener != null)
							listener ();
						return;
					}
				}
			}

			// With fillSpeed 0.5 the image fills in two seconds; at full, listener fires only if
			// the image is still shown.
			loadImg.fillAmount += fillSpeed * Time.deltaTime;
			if (loadImg.fillAmount >= 1) {
				enter = false;
				if (listener != null && loadImg.gameObject.activeSelf)
				{
					listener ();
					loadImg.gameObject.SetActive(false);
				}
			}
		}
	}

}
