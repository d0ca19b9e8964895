/*
 * Calls onTap when a pointer is released less than 30 pixels from where it went down; a longer
 * movement counts as a drag and calls nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class TapTest : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public Action onTap;
	private Vector2 startPosition = Vector2.zero;
	private Vector2 endPosition = Vector2.zero;

	public void OnPointerDown (PointerEventData eventData) {
		startPosition = eventData.position;
	}

	public void OnPointerUp (PointerEventData eventData) {
		endPosition = eventData.position;
		if (Vector2.Distance (startPosition, endPosition) < 30) {
			if (onTap != null) {
				onTap ();
			}
		}
	}

}
