/*
 * Keeps one ButtonModel per button and shows it on every SelectableGraphic listed in graphicGroup.
 * Pointer enter, pointer exit, disabling and application pause change the rollover flag and show
 * or hide the optional description object. They then only mark the button dirty, and the next
 * Update paints once, while the Select and Enable setters paint at once. When isRolloverMove is
 * set, each paint also moves the RectTransform between two anchored positions. A pointer exit is
 * ignored while a UI ray through the screen centre still hits childButton.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(SelectableGraphic))]
public class ImmersionButton : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {

	[HideInInspector]
	public ButtonModel _state = new ButtonModel();

	public ImmersionButton childButton;
	public GameObject btnDescription;

	/// <summary>
	/// 变化状态的图片(如喜欢图片，当前状态是喜欢,增加动画,在sprite v上添加control component)
	/// </summary>
	public SelectableGraphic[] graphicGroup;
	public bool isRolloverMove = false;
	public Vector3 rolloverStartPostion;
	public Vector3 rolloverEndPostion;
	public bool Select {
		set {
			_state.selected = value;
			Paint ();
		}
	}
	public bool Enable {
		get {
			return _state.enabled;
		}
		set {
			_state.enabled = value;
			Paint ();
		}
	}

	/// <summary>
	/// Dirty flag set by Repaint. Several events in one frame collapse into a single Paint on the
	/// next Update, which Unity calls only while the component is enabled.
	/// </summary>
	bool _paint = false;
	private PointerEventData pointerEventData;
	private Vector2 gazePosition;

	private void Update () {
		if (_paint) {
			Paint ();
			_paint = false;
		}
	}

	//改变状态
	private void Paint () {
		foreach (var image in graphicGroup) {
			image.PaintImmediately (_state);
		}	
		if(isRolloverMove)
			ChangePosition (_state);
	}

	private void Repaint () {
		_paint = true;
	}

	private void PainImmediately () {
		Paint ();
	}

	void ChangePosition (ButtonModel state ) {
		ButtonModel.StateEnum currState = state.currentState;
		// Only the plain Rollover state uses the end position; SelectedRollover and every other
		// state return to the start position.
		if (currState == ButtonModel.StateEnum.Rollover) {
			GetComponent<RectTransform> ().anchoredPosition3D = rolloverEndPostion;
		} else {
			GetComponent<RectTransform> ().anchoredPosition3D = rolloverStartPostion;
		}
	}

	public void OnPointerEnter (PointerEventData eventData) {
		_state.rollover = true;
		if (btnDescription != null) {
			btnDescription.gameObject.EMSetActive (true);
		}
		Repaint ();
	}

	public void OnPointerExit (PointerEventData eventData) {
		if(childButton!=null){
			pointerEventData = new PointerEventData(EventSystem.current);
			// Screen centre uses integer division, e.g. a screen 1919 pixels wide gives x = 959.
			gazePosition = new Vector2(Screen.width / 2, Screen.height / 2);
			pointerEventData.position = gazePosition;
			pointerEventData.pressPosition = gazePosition;
			List<RaycastResult> results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointerEventData, results);
			foreach (var result in results) {
				if(result.gameObject == childButton.gameObject){
					return;	
				}
			}
		}
		_state.rollover = false;
		if (btnDescription != null) {
			btnDescription.gameObject.EMSetActive (false);
		}
		Repaint ();
	}

	public void OnDisable () {
		_state.rollover = false;
		if (btnDescription != null) {
			btnDescription.gameObject.EMSetActive (false);
		}
		Repaint ();
	}

	protected void OnApplicationPause (bool isPause) {
		if (!isPause) {
			Repaint ();
		} else {
			_state.rollover = false;
			Repaint ();
		}
	}


}
