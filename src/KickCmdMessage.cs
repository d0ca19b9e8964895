/*
 * Kick command handler: it sends COMMAND_OP_KICK with no payload only when the payload's userid
 * equals the local user's id.
 */
using System;
using System.Collections.Generic;

public class KickCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        string userid = data.ContainsKey("userid") ? Convert.ToString(data["userid"]) : string.Empty;
        if (userid == UserGlobal.USER_USERID)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_OP_KICK", null);
        }
    }
}
