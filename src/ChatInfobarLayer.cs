/*
 * Singleton holding one hide and one show chat state; ChangeState calls exit on the current one,
 * then SetParam and enter on the new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatInfobarLayer : SingletonWithoutMono<ChatInfobarLayer> {
	private ChatStateEnum currentStateEnum = ChatStateEnum.None;
	private Dictionary<ChatStateEnum, BaseChatInfobarState> dic = new Dictionary<ChatStateEnum, BaseChatInfobarState>();
	private BaseChatInfobarState currentState = null;

	public ChatInfobarLayer()
	{
		dic.Add(ChatStateEnum.Hide, new ChatHideInfobarState());
		dic.Add(ChatStateEnum.Show, new ChatShowInfobarState());
	}

	public BaseChatInfobarState ChangeState(ChatStateEnum chatStateEnum)
	{
		currentStateEnum = chatStateEnum;

		if (currentState != null)
		{
			currentState.OnStateExit();
		}

		// Only Hide and Show are registered; any other value throws KeyNotFoundException here.
		currentState = dic[chatStateEnum];
		currentState.SetParam();
		currentState.OnStateEnter();
		return currentState;
	}

	public ChatStateEnum GetState()
	{
		return currentStateEnum;
	}

	public void OnDestory()
	{
		// Clearing it makes the next ChangeState skip the exit call.
		currentState = null;
	}
}
