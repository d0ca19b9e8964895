using UnityEngine;

/// <summary>
/// A panel PanelManager shows and hides. Entering shows the panel's object and exiting hides it;
/// the Immediate variants are the ones PanelManager uses when no transition is wanted, and do the
/// same here. Subclasses that override a method without calling base take over the showing and
/// hiding themselves.
/// </summary>
public class BasePanel : MonoBehaviour, IExecute
{
    /// <summary>
    /// True until a subclass's first entry clears it, for one-time wiring.
    /// </summary>
    protected bool isFirstEnter = true;

    #region 进入与退出

    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnEnterImmediate()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnExit()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnExitImmediate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the panel back to its starting state; PanelManager.InitPanel calls it on every panel.
    /// The base keeps the panel as it is, so panels without an override (the phone bar, the lock
    /// overlay) stay as the scene built them.
    /// </summary>
    public virtual void SetDefault()
    {
    }

    #endregion

    /// <summary>
    /// Message handler for the observers a panel registers with.
    /// </summary>
    public virtual void Execute(string eventCode, object message)
    {
    }
}
