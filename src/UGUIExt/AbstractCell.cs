using UnityEngine;
using UnityEngine.EventSystems;

namespace UGUIExt
{
	/// <summary>
	/// One cell of a DataGrid: the grid gives it its index, data and selection; subclasses draw the
	/// data in paintData, and the cell's SelectableGraphics show its state (selected, rolled over).
	/// </summary>
	public class AbstractCell : AbstractUI, IPointerEnterHandler, IPointerExitHandler
	{
		[HideInInspector]
		public int index;

		[HideInInspector]
		public bool isCrossImage;

		/// <summary>
		/// The grid's GameObject.
		/// </summary>
		[HideInInspector]
		public GameObject owner;

		/// <summary>
		/// The graphics that show the state; all SelectableGraphics under the cell when not set.
		/// </summary>
		public SelectableGraphic[] graphicGroup;

		protected ButtonModel _state = new ButtonModel();

		private object _data;

		public object data
		{
			get { return _data; }
			set
			{
				_data = value;
				Repaint();
			}
		}

		public bool selected
		{
			get { return _state.selected; }
			set
			{
				_state.selected = value;
				Repaint();
			}
		}

		protected virtual void Awake()
		{
		}

		protected override void paint()
		{
			paintData();
			paintState();
		}

		protected virtual void paintData()
		{
		}

		public override void Reset()
		{
			_data = null;
			_state.Reset();
			Repaint();
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			_state.rollover = true;
			Repaint();
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			_state.rollover = false;
			Repaint();
		}

		private void paintState()
		{
			if (graphicGroup == null || graphicGroup.Length == 0)
			{
				graphicGroup = GetComponentsInChildren<SelectableGraphic>(true);
			}
			foreach (SelectableGraphic graphic in graphicGroup)
			{
				if (graphic != null)
				{
					graphic.PaintImmediately(_state);
				}
			}
		}
	}
}
