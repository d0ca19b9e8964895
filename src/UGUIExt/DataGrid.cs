/*
 * Turns an object array into a row of cells made from _prefab and tracks a single selection.
 * Setting datalist clamps its length and calls Repaint. paint reuses cells by position, creates
 * missing ones, hides or destroys the rest, and refocuses the enclosing tween panel. Cells report
 * a trigger by setting selectedIndex, which raises onSelectionChanged with the old and new index.
 * Selection is handled only in Single mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UGUIExt
{
	public class DataGrid : AbstractUI
	{
		// 数据长度必须大于等于minimumDataLength 
		// 如果minimumDataLength大于0
		public int minimumDataLength = 0;

		// 数据长度必须小于等于maximumDataLength : 如果maximumDataLength大于0
		public int maximumDataLength = 0;

		// 选择类型
		public SelectionTypeEnum selectionType = SelectionTypeEnum.Single;

		// 相同重选措施
		public SameSelectedTypeEnum sameSelectedType = SameSelectedTypeEnum.None;

		// 即使选中一样的也要触发事件
		public bool m_fireOnSame = true;

		// 预留cell实例 : 即是在没有数据的情况下 也不清理已创建的cell
		public bool reserveCellInstance = true;

		public bool isCrossImg = true;
		//-----------------------------------------------------//

		[HideInInspector]
		public GameObject _prefab;

		protected object[] _datalist;
		protected List<AbstractCell> _cellList = new List<AbstractCell>();
		protected List<int> _selectedIndexes = new List<int>();

		public enum SelectionTypeEnum
		{
			None,
			Single,
			Multi
		}

		public enum SameSelectedTypeEnum
		{
			None,
			Reverse
		}

		public event Libs.Core.Listener<DataGrid, int, int, bool> onSelectionChanged;

		public List<AbstractCell> cellList
		{
			get { return _cellList; }
		}

		/// <summary>
		/// 数据源
		/// </summary>
		public object[] datalist
		{
			get { return _datalist; }
			set
			{
				_datalist = value;

				if (_datalist != null)
				{
					// Example: a minimum of 6 with 4 items gives 6 entries, the last two null, so
					// two cells get null data; a maximum of 8 with 10 items keeps the first 8.
					// Array.Resize makes a new array, so the caller's array is left unchanged.
					if (minimumDataLength > 0 && _datalist.Length < minimumDataLength)
					{
						Array.Resize(ref _datalist, minimumDataLength);
					}
					else if (maximumDataLength > 0 && _datalist.Length > maximumDataLength)
					{
						Array.Resize(ref _datalist, maximumDataLength);
					}
				}

				Repaint();
			}
		}

		/// <summary>
		/// 获取选中的下标
		/// 单选时获取最后一个
		/// </summary>
		/// <value>The index of the selected.</value>
		public int selectedIndex
		{
			get
			{
				// Returns the most recent entry, or -1 when there is no data, no selection, or
				// selection type None.
				if (_datalist == null || _selectedIndexes.Count == 0 || selectionType == SelectionTypeEnum.None)
					return -1;
				return _selectedIndexes[_selectedIndexes.Count - 1];
			}
			set
			{
				setSelectedIndexSingle((_datalist == null || _datalist.Length == 0) ? -1 : value, true);
			}
		}

		public object selectedItem
		{
			get
			{
				int index = selectedIndex;
				// selectedIndex is -1 when data is null, so Length is read only when data exists.
				if (index < 0 || index >= _datalist.Length)
					return null;
				return _datalist[index];
			}
			set
			{
				if (value == null || _datalist == null || _datalist.Length == 0)
				{
					setSelectedIndexSingle(-1, true);
				}
				else
				{
					// Matching uses Equals; an item not in the list leaves the selection as it is.
					int index = Array.IndexOf(_datalist, value);
					if (index >= 0)
					{
						setSelectedIndexSingle(index, true);
					}
				}
			}
		}

		private void setSelectedIndexSingle(int newIndex, bool isProgrammatic)
		{
			if (selectionType != SelectionTypeEnum.Single)
				return;

			// With null data every index passes this check.
			if (_datalist != null && newIndex >= _datalist.Length)
				return;


			// Example: with 0 selected, choosing 2 unselects cell 0, selects cell 2 and raises (0,
			// 2); choosing 2 again raises (2, 2) only when m_fireOnSame is true. Choosing -1
			// clears the selection without raising an event.
			int lastSelectedIndex = _selectedIndexes.Count > 0 ? _selectedIndexes[0] : -1;
			if (lastSelectedIndex != newIndex)
			{
				if (lastSelectedIndex >= 0 && lastSelectedIndex < _cellList.Count)
				{
					_cellList[lastSelectedIndex].selected = false;
				}

				_selectedIndexes.Clear();

				if (newIndex >= 0)
				{
					if (newIndex < _cellList.Count)
					{
						_cellList[newIndex].selected = true;
					}

					_selectedIndexes.Add(newIndex);
				}
				else
				{
					return;
				}

				if (onSelectionChanged != null)
					onSelectionChanged(this, lastSelectedIndex, newIndex, isProgrammatic);
			}
			else if (lastSelectedIndex >= 0 && newIndex >= 0 && onSelectionChanged != null
				&& m_fireOnSame)
			{
				onSelectionChanged(this, newIndex, newIndex, isProgrammatic);
			}
		}



		protected override void paint()
		{
			// 创建单元
			int i = 0;
			if (_datalist != null)
			{
				for (; i < _datalist.Length; i++)
				{
					AbstractCell cell = null;
					// Cells are only appended, or removed from the end, so the cell at position i
					// keeps index i from its creation.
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

			// Example: 5 cells and 3 items hide cells 3 and 4, or destroy 4 and then 3 when
			// reserveCellInstance is false.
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

			//Focus Handle
			var panel = GetComponentsInParent(typeof(BaseTweenPanel), true)[0];
			TweenManager.Instance.SetFocus(panel.gameObject, false);
		}

		protected AbstractCell createCell()
		{
			GameObject go = Instantiate(_prefab);
			if (go != null)
			{
				RectTransform tf = go.GetComponent<RectTransform>();
				tf.SetParent(transform, false);

				//index = ScrollContainer selectbutton transform point.
				tf.SetSiblingIndex(transform.childCount - 1);

				AbstractCell cell = go.GetComponent<AbstractCell>();
				_cellList.Add(cell);

				return cell;
			}
			return null;
		}

		public override void Reset()
		{
			// Cells are reset and hidden but kept for reuse; the selection is cleared without
			// raising onSelectionChanged.
			_datalist = null;
			_selectedIndexes.Clear();
			foreach (var cell in _cellList) // 清理剩余的单元
			{
				cell.Reset();
				cell.PaintImmediately();
				cell.gameObject.SetActive(false);
			}
		}

		protected override void OnDestroy()
		{
			_datalist = null;
			_cellList = null;
			_prefab = null;
			_selectedIndexes = null;
			if (onSelectionChanged != null)
				Delegate.RemoveAll(onSelectionChanged, onSelectionChanged);
			onSelectionChanged = null;
		}
	}
}
