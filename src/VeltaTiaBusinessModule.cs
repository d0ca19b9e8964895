/*
 * Base class for business modules. Its lifecycle hooks log the concrete type's name, and its empty
 * Execute is overridden by subclasses to handle subscribed events.
 */
using UnityEngine;

public class VeltaTiaBusinessModule : IExecute
{
    public VeltaTiaBusinessModule()
    {
    }

    public virtual void OnBusinessAdd()
    {
        Debug.Log("Add Business : " + GetType().Name);
    }

    public virtual void OnBusinessRemove()
    {
        Debug.Log("Remove Business : " + GetType().Name);
    }

    public virtual void Execute(string eventCode, object message)
    {
    }
}
