/*
 * Each frame, raycasts all UI at the screen centre and shows the UIManager cursor only while any
 * hit object is in triggerGroup, the list that LivecastTrigger fills.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class TriggerGroup : MonoBehaviour {

	[HideInInspector]
	public List<GameObject> triggerGroup;

	PointerEventData pointerEventData;
	Vector2 gazePosition;
	private List<GameObject> raycastObjs = new List<GameObject>();
	List<RaycastResult> raycastResultList = new List<RaycastResult>();
	List<GameObject> IntersectList;

	void Update()
	{
		// Created once and reused, with its position rewritten every frame.
		if (pointerEventData == null)
		{
			pointerEventData = new PointerEventData(EventSystem.current);
		}

		// Integer division: a width of 1921 gives 960.
		gazePosition = new Vector2(Screen.width / 2, Screen.height / 2);
		pointerEventData.position = gazePosition;
		pointerEventData.pressPosition = gazePosition;

		raycastResultList.Clear();
		EventSystem.current.RaycastAll(pointerEventData, raycastResultList);
		raycastObjs.Clear();
		for (int i = 0; i < raycastResultList.Count; i++)
		{
			raycastObjs.Add(raycastResultList[i].gameObject);
		}
		// Intersect compares object references, so only objects added to triggerGroup count.
		IntersectList = raycastObjs.Intersect(triggerGroup).ToList();
		if (IntersectList.Count != 0)
		{
			SingletonManager<UIManager>.Instance.isShowCursor = true;
		}
		else
		{
			SingletonManager<UIManager>.Instance.isShowCursor = false;
		}
	}
}
