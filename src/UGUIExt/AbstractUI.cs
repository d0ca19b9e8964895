using UnityEngine;

namespace UGUIExt
{
	/// <summary>
	/// A UI element drawn from its data by paint(). Repaint asks for a paint at the end of the
	/// frame, so several changes in one frame paint once; PaintImmediately paints now.
	/// </summary>
	public class AbstractUI : MonoBehaviour
	{
		private bool _needPaint = false;

		public void Repaint()
		{
			_needPaint = true;
		}

		public void PaintImmediately()
		{
			_needPaint = false;
			paint();
		}

		protected virtual void paint()
		{
		}

		/// <summary>
		/// Clears the element's data and state.
		/// </summary>
		public virtual void Reset()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		private void LateUpdate()
		{
			if (_needPaint)
			{
				PaintImmediately();
			}
		}
	}
}
