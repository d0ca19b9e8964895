/*
 * On Start, adds this GameObject once to the referenced TriggerGroup's list, so that gazing at it
 * turns the cursor on.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class LivecastTrigger : MonoBehaviour {

	public TriggerGroup livecastTrigger;

	PointerEventData pointerEventData;
	Vector2 gazePosition;
	private List<GameObject> raycastObjs = new List<GameObject>();
	List<RaycastResult> raycastResultList = new List<RaycastResult>();

	void Start()
	{
		if (!livecastTrigger.triggerGroup.Contains(gameObject))
			livecastTrigger.triggerGroup.Add(gameObject);
	}
}
