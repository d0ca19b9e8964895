/*
 * Grid that builds, reuses and hides cells exactly as DataGrid.paint does, but ends by giving
 * focus to the parent BaseTweenPanel through a different TweenManager call.
 */
using System;
using UGUIExt;
using UnityEngine;

internal class RecommandDataGrid : DataGrid {
	protected override void paint () {
		// 创建单元
		int i = 0;
		if (_datalist != null)
		{
			for (; i < _datalist.Length; i++)
			{
				AbstractCell cell = null;
				if (i >= _cellList.Count)
				{
					cell = createCell();
					cell.index = i;
					cell.isCrossImage = isCrossImg;
					cell.owner = gameObject;
				}
				else
				{
					cell = _cellList[i];
				}
				cell.data = _datalist[i];
				cell.selected = _selectedIndexes.Contains(cell.index);


				cell.gameObject.SetActive(true);
			}
		}

		// Cells past the data length are hidden and kept when reserveCellInstance is set, and
		// destroyed from the end otherwise.
		while (i < _cellList.Count) // 清理剩余的单元
		{
			if (reserveCellInstance)
			{
				_cellList[i].gameObject.SetActive(false);
				i++;
			}
			else
			{
				int theLast = _cellList.Count - 1;
				UnityEngine.Object.Destroy(_cellList[theLast].gameObject);
				_cellList.RemoveAt(theLast);
			}
		}

		TweenManager.Instance.SetFocusWithOutRelationImmediate(GetComponentInParent<BaseTweenPanel>().gameObject, false);
	}
}
