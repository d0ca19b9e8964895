using System;
using UnityEngine;

/// <summary>
/// A part of a page that moves and fades as the gaze focus moves between the parts; TweenManager
/// calls the focus methods. Subclasses override each transition with their own positions and
/// alphas. The base moves nothing and calls the callback at once, which is what a part that does
/// not react (NoFocusTweenPanel) does.
/// </summary>
public class BaseTweenPanel : MonoBehaviour
{
    #region 动画

    public virtual void GetFocus(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void LostFocus(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void Appear(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void Disappear(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    #endregion

    #region 立即

    public virtual void GetFocusImmediate(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void LostFocusImmediate(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void AppearImmediate(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    public virtual void DisappearImmediate(Action<GameObject> callback = null)
    {
        Done(callback);
    }

    #endregion

    private void Done(Action<GameObject> callback)
    {
        if (callback != null)
        {
            callback(gameObject);
        }
    }
}
