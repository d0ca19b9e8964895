/*
 * Touch drag look mode: each breathe tick turns a one-finger drag into a yaw of the panorama and a
 * pitch of the main camera, then applies the stored head offset. Entering shows the hand loading
 * object and recenters through UIManager; exiting zeroes the summed angles and resets both
 * rotations and the head offset.
 */
using UnityEngine;

public class HandState: BaseHandVRState {
	private Vector2 lastPosition = Vector2.zero;
	private Vector2 currentPosition = Vector2.zero;
	private Vector2 deltaPosition;
	/// <summary>
	/// Degrees of turn per pixel of drag: 0.25 horizontally and 0.2 vertically.
	/// </summary>
	private float xSpeed = 0.25f;
	private float ySpeed = 0.2f;
	private float xro;
	private float yro;
	private float panoRot = 0;
	private float headRot = 0;
	private Quaternion panoRotation;
	private Quaternion cameraRotaion;

	public override void OnStateEnter () {
		videoInfobarPanel.ShowHandVRBack = false;

		videoPanel.HandLoadingObj.gameObject.EMSetActive (true);
		videoPanel.PanoHandLoadingObj.gameObject.EMSetActive (false);

        SingletonManager <UIManager>.Instance.DoRencenter();
    }

	public override void OnStateBreathe () {
        // The hand canvas is visible only in portrait orientation.
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            handPanel.handCanvasGroup.alpha = 1f;
        }
        else
        {
            handPanel.handCanvasGroup.alpha = 0f;
        }

		// Drag rotation is skipped while the input field is being dragged, the input slider is in
		// use, or the hand panel layer has no state yet (None).
		if (Input.touches.Length > 0 && !handPanel.inputField.isDragInputField && HandPanelLayer.Instance.GetState () != HandPanelStateEnum.None && !handPanel.isEnterInputSlider) {
			if (Input.touches[0].phase == TouchPhase.Moved) {
				currentPosition = Input.touches [0].position;
				// Example: last (100,200) and now (140,210) give a delta of (40,10), so yaw grows
				// by 10 and pitch by 2 degrees this frame.
				deltaPosition = currentPosition - lastPosition;
				lastPosition = currentPosition;
			} else if (Input.touches [0].phase == TouchPhase.Began || Input.touches [0].phase == TouchPhase.Stationary) {
				lastPosition = Input.touches [0].position;
				deltaPosition = Vector2.zero;
			} else {
				lastPosition = Vector2.zero;
				deltaPosition = Vector2.zero;
			}

			xro = deltaPosition.x * xSpeed;
			yro = deltaPosition.y * ySpeed;

			panoRot += xro;
			headRot += yro;

			panoRotation = Quaternion.AngleAxis (panoRot, Vector3.up);
			// The pitch axis is the eye's right vector flattened onto the horizontal plane and
			// converted into the eye's local space.
			cameraRotaion = Quaternion.AngleAxis(headRot, handPanel.gvrHead.centerEye.InverseTransformDirection(new Vector3(handPanel.gvrHead.centerEye.right.x, 0 , handPanel.gvrHead.centerEye.right.z)));

			handPanel.panoDeviation.localRotation = panoRotation;
			handPanel.cameraMain.localRotation = cameraRotaion;
		}
        // This runs every tick, even without a touch, so a new headOffset takes effect at once.
        handPanel.headOffsetTrans.localRotation = handPanel.headOffset;
    }

	public override void OnStateExit () {
		panoRot = 0;
		headRot = 0;

		handPanel.panoDeviation.localRotation = Quaternion.Euler (0, 0, 0);
		handPanel.cameraMain.localRotation = Quaternion.Euler (0, 0, 0);
        handPanel.headOffset = Quaternion.Euler(0f, 0f, 0f);
        handPanel.headOffsetTrans.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
