/*
 * Grid cell that shows a ListMenuVo's name and, when its trigger fires, makes its own index the
 * selection of the parent DataGrid.
 */
using UGUIExt;
using UnityEngine;
using UnityEngine.UI;

public class ListMenuCell : AbstractCell
{
	public Text contentTxt;

	private ListMenuVo _vo;

	protected override void Awake ()
	{
		GetComponent<TriggerController>().listener = select;
	}

	protected override void paintData ()
	{
		// Null data blanks a reused cell.
		if (data == null) {
			_vo = null;
			contentTxt.text = string.Empty;
		} else {
			_vo = data as ListMenuVo;	
			contentTxt.text = _vo.name;
		}
	}

	private void select ()
	{
		transform.parent.GetComponent<DataGrid> ().selectedIndex = index;
	}

	public override void Reset ()
	{
		base.Reset ();
		_vo = null;
	}
}
