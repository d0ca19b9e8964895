/*
 * Base view that logs its creation and destruction under its runtime type name; its Execute
 * ignores every event, so subclasses override it to handle the events dispatched to them.
 */
using UnityEngine;

class VeltaTiaView : IExecute
{
    public virtual void OnViewCreate()
    {
        Debug.Log("View Create " + this.GetType().Name);
    }
    
    public virtual void OnViewDestroy()
    {
        Debug.Log("View Destroy " + this.GetType().Name);
    }
    
    public virtual void Execute(string eventCode, object message)
    {
    }
}
