/*
 * At startup, binds message-name strings to command handlers in LCMessageCenter, then binds views
 * to the message names each view asks for. Every RegistCommand call creates its own handler
 * object, so names that share a handler type still get separate instances. Views are registered
 * with an optional MonoBehaviour: UIView gets none, and LandscapeView gets the landscape panel
 * from PanelManager. LCMessageCenter refuses to deliver a name bound to both a command and a view,
 * so names returned by a view's InterestMessage must not repeat any command name registered here.
 */
using System.Collections.Generic;
using UnityEngine;

public class LCAppInit : SingletonManager<LCAppInit> {
	
	public void Awake()
	{
		RegistCommand("COMMAND_INIT",new StartCommand());
		RegistCommand("COMMAND_START_PLAY_LIVE_CAST", new StartCommand());
        RegistCommand("COMMAND_GET_COMMENT",new CommentCommand());
		RegistCommand("COMMAND_SEND_COMMENT",new CommentCommand());
		RegistCommand("COMMAND_SEND_VOICE_REQUEST",new CommentCommand());
		RegistCommand("COMMAND_GET_VOICE_TEXT",new CommentCommand());
        RegistCommand("COMMAND_GET_SHORT_MESSAGE",new CommentCommand());
        RegistCommand("COMMAND_GET_RANK_CURRENT",new RankCommand());
		RegistCommand("COMMAND_INIT_USER_INFO", new UserCommand());
        RegistCommand("COMMAND_CHECK_FOLLOW", new UserCommand());
		RegistCommand("COMMAND_FOLLOW_ANCHOR", new UserCommand());
		RegistCommand("COMMAND_DELETE_FOLLOW", new UserCommand());
		RegistCommand("COMMAND_GET_USER_COME_IN", new UserCommand());
        RegistCommand("COMMAND_MEMBER_ADD", new UserCommand());
		RegistCommand("COMMAND_MEMBER_LEAVE", new UserCommand());
		RegistCommand("COMMAND_OP_KICK", new UserCommand());
		RegistCommand("COMMAND_OP_MUTE", new UserCommand());
		RegistCommand("COMMAND_OP_BLOCK", new UserCommand());
		RegistCommand("COMMAND_GET_BALANCE", new UserCommand());
		RegistCommand("COMMAND_REFRESH_BALANCE", new UserCommand());
		RegistCommand("COMMAND_GET_USER_COUNT", new UserCommand());
        RegistCommand("COMMAND_LOGINSTATE_CHANGE", new UserCommand());
        RegistCommand("COMMAD_CHECK_MUTE", new UserCommand());
		RegistCommand("COMMAND_SEND_GIFT", new GiftCommand());
		RegistCommand("COMMAND_GET_GIFT_LIST", new GiftCommand());
		RegistCommand("COMMAND_GET_GIFT_NOTICE", new GiftCommand());
        RegistCommand("COMMAND_GET_ANCHOR_INFO", new AnchorCommand());
		RegistCommand("COMMAND_GET_ROOM_LIST", new AnchorCommand());
		RegistCommand("COMMAND_LIVE_STOP", new AnchorCommand());
		RegistCommand("COMMAND_LIVE_START", new AnchorCommand());
		RegistCommand("COMMAND_LIVE_REPLAY", new AnchorCommand());
		RegistCommand("COMMAND_CHANGE_ROOM", new AnchorCommand());

        // The landscape panel is looked up now, so PanelManager must already be able to return it
        // when this Awake runs.
        RegistView(new UIView(), null);
        RegistView(new LandscapeView(), SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel));
    }

	public void RegistCommand(string messageName, ILCCommand command)
	{
		SingletonManager<LCMessageCenter>.Instance.RegistMessage(messageName, command);
	}

	/// <summary>
	/// The component is assigned before InterestMessage is called. A null interest list leaves the
	/// view with no bindings. Otherwise the same view object is bound under each listed name.
	/// </summary>
	public  void RegistView(BaseView view, MonoBehaviour viewComponent)
	{
		view.viewComponent = viewComponent;
		List<string> messageNameList = view.InterestMessage();
		if (messageNameList != null)
		{
			foreach (string messageName in messageNameList)
			{
				SingletonManager<LCMessageCenter>.Instance.RegistViewMessage(messageName, view);
			}
		}
	}
}
