using System.Collections.Generic;
using UnityEngine;

namespace UGUIExt
{
	/// <summary>
	/// Moves the gaze focus between the BaseTweenPanel parts of a page. The part given focus and
	/// the parts it sits in get focus; its relations, the other parts of the same page, lose it.
	/// A part losing focus takes the parts inside it along. Each part's last state is remembered,
	/// so a repeated request (the gaze moving between buttons of the focused part) starts no new
	/// tween. It also runs the Tween moves.
	/// </summary>
	public class TweenManager : SingletonManager<TweenManager>
	{
		private Dictionary<BaseTweenPanel, bool> focusDic = new Dictionary<BaseTweenPanel, bool>();

		#region 公开方法

		/// <summary>
		/// Gives focus to the part on go (isFocus) or takes it away, with tweens.
		/// </summary>
		public void SetFocus(GameObject go, bool isFocus)
		{
			BaseTweenPanel target = go.GetComponent<BaseTweenPanel>();
			if (target == null)
			{
				return;
			}

			if (!isFocus)
			{
				foreach (BaseTweenPanel panel in go.GetComponentsInChildren<BaseTweenPanel>(true))
				{
					ChangeFocus(panel, false);
				}
				return;
			}

			List<BaseTweenPanel> focusPath = new List<BaseTweenPanel>(go.GetComponentsInParent<BaseTweenPanel>(true));
			List<BaseTweenPanel> inside = new List<BaseTweenPanel>(go.GetComponentsInChildren<BaseTweenPanel>(true));

			foreach (BaseTweenPanel panel in GetPagePanels(go))
			{
				if (!focusPath.Contains(panel) && !inside.Contains(panel))
				{
					ChangeFocus(panel, false);
				}
			}
			// From the outermost part in to the target.
			for (int i = focusPath.Count - 1; i >= 0; i--)
			{
				ChangeFocus(focusPath[i], true);
			}
		}

		/// <summary>
		/// Gives focus to the part on go or takes it away at once, leaving every other part as it
		/// is.
		/// </summary>
		public void SetFocusWithOutRelationImmediate(GameObject go, bool isFocus)
		{
			BaseTweenPanel target = go.GetComponent<BaseTweenPanel>();
			if (target == null)
			{
				return;
			}

			focusDic[target] = isFocus;
			if (isFocus)
			{
				target.GetFocusImmediate();
			}
			else
			{
				target.LostFocusImmediate();
			}
		}

		#endregion

		#region 私有方法

		private void ChangeFocus(BaseTweenPanel panel, bool isFocus)
		{
			bool current;
			if (focusDic.TryGetValue(panel, out current) && current == isFocus)
			{
				return;
			}

			focusDic[panel] = isFocus;
			if (isFocus)
			{
				panel.GetFocus();
			}
			else
			{
				panel.LostFocus();
			}
		}

		/// <summary>
		/// The parts of the page go is on: every BaseTweenPanel under the nearest BasePanel above
		/// it, or under the root when it is on no panel.
		/// </summary>
		private static BaseTweenPanel[] GetPagePanels(GameObject go)
		{
			BasePanel page = go.GetComponentInParent<BasePanel>();
			Transform root = page != null ? page.transform : go.transform.root;
			return root.GetComponentsInChildren<BaseTweenPanel>(true);
		}

		#endregion
	}
}
