/*
 * Base for command handlers: HandleMessage receives a key/value payload and does nothing by
 * default.
 */
using System.Collections.Generic;

public class BaseCmdMessage
{
    public virtual void HandleMessage(Dictionary<string, object> data)
    {
        
    }
}
