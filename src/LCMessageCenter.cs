/*
 * Routes named messages to registered commands and view mediators. Registration appends to a list
 * per name and rejects an object already in that list with an error log. Sending runs every
 * command bound to the name and then every mediator bound to it, in registration order, passing
 * the name and data to each.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LCMessageCenter : SingletonManager<LCMessageCenter>
{
	private Dictionary<System.Type, ILCCommand> typeCommandDic = new Dictionary<System.Type, ILCCommand>();

	private Dictionary<string, List<ILCCommand>> messageBinderDic = new Dictionary<string, List<ILCCommand>>();

	private Dictionary<string, List<ILCMediator>> viewBinderDic = new Dictionary<string, List<ILCMediator>>();

	public void RegistMessage(string messageName, ILCCommand command)
	{
		// Duplicates are judged with List.Contains within this one name only.
		if (messageBinderDic.ContainsKey(messageName))
		{
			if (messageBinderDic[messageName].Contains(command))
			{
				Debug.LogError("This command already registed");
				return;
			}
			messageBinderDic[messageName].Add(command);
		}
		else
		{
			messageBinderDic.Add(messageName, new List<ILCCommand>());
			messageBinderDic[messageName].Add(command);
		}
	}

	public void RegistViewMessage(string messageName, ILCMediator mediator)
	{
		if (viewBinderDic.ContainsKey(messageName))
		{
			if (viewBinderDic[messageName].Contains(mediator))
			{
				Debug.LogError("This handle already registed");
				return;
			}
			viewBinderDic[messageName].Add(mediator);
		}
		else
		{
			viewBinderDic.Add(messageName, new List<ILCMediator>());
			viewBinderDic[messageName].Add(mediator);
		}
	}

	public void LCSendMessage(string messageName, object data = null)
	{
		// A name bound to both kinds runs neither. A name bound to nothing is ignored without a
		// log.
		if (messageBinderDic.ContainsKey(messageName) && viewBinderDic.ContainsKey(messageName))
		{
			Debug.LogError("Message conflict!");
			return;
		}

		if (messageBinderDic.ContainsKey(messageName))
		{
			foreach (ILCCommand command in messageBinderDic[messageName])
			{
				// The message name is passed so that one command type can handle several messages.
				command.Execute(messageName, data);
			}
		}

		if (viewBinderDic.ContainsKey(messageName))
		{
			foreach (ILCMediator mediator in viewBinderDic[messageName])
			{
				mediator.HandleMessage(messageName, data);
			}
		}
	}
}
