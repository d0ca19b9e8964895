/*
 * Base view for ILCMediator: it holds a MonoBehaviour, ignores every message by default and
 * returns null from InterestMessage.
 */
using UnityEngine;
using System.Collections.Generic;
public class BaseView : ILCMediator
{
    public MonoBehaviour viewComponent;
    public virtual void HandleMessage(string messageName, object data)
    {
       
    }

    public virtual List<string> InterestMessage()
    {
        return null;
    }
}
