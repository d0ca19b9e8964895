/*
 * Every frame, unless the notice panel is showing, casts a UI ray through the screen centre. It
 * fires onEnter if this object is among all the hits, not only the top one, and onExit otherwise.
 * Both events repeat every frame rather than only when the result changes.
 */
using Libs.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PierceTrigger : MonoBehaviour
{

	public Listener<GameObject> onEnter;
	public Listener<GameObject> onExit;

	private PointerEventData pointerEventData;
	private Vector2 gazePosition;
	private NoticePanel noticePanel;

	public void Update ()
	{
		if (noticePanel == null) {
			// Looked up on the first Update and then cached.
			noticePanel = PanelManager.Instance.GetPanel<NoticePanel>(PanelType.NoticePanel);
		}

		if (noticePanel.notice.activeSelf)
			return;



		if (pointerEventData == null) {
			pointerEventData = new PointerEventData (EventSystem.current);
		}

		gazePosition = new Vector2 (Screen.width / 2, Screen.height / 2);
		pointerEventData.position = gazePosition;
		pointerEventData.pressPosition = gazePosition;

		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (pointerEventData, results);
		foreach (var result in results) {
			if (result.gameObject == gameObject) {
				pointerEventData.pointerCurrentRaycast = result;
				pointerEventData.pointerPressRaycast = result;
				if (onEnter != null) {
					onEnter (gameObject);
				}
				return;
			}
		}
		if (onExit != null) {
			onExit (gameObject);
		}

	}

}
