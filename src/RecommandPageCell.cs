/*
 * Page cell that marks rollover on pointer enter and repaints at once.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

internal class RecommandPageCell:ListPageCell{
	public override void OnPointerEnter(PointerEventData eventData){
		_state.rollover = true;
		PaintImmediately();
	}
}
