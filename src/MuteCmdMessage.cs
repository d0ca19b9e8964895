/*
 * Turns a mute push message into a mute command, but only when its user id matches the logged-in
 * user.
 */
using UnityEngine;
using System.Collections.Generic;

public class MuteCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        string targetUserId = data.ContainsKey("userid") ? System.Convert.ToString(data["userid"]) : string.Empty;
        string anchorId = string.Empty;
        // A missing "set" key defaults to "1", which the mute command handler treats as muting.
        string mute = data.ContainsKey("set") ? System.Convert.ToString(data["set"]) : "1";
        MuteVO _mute = new MuteVO();
        _mute.anchorId = anchorId;
        _mute.isMute = mute;
        if (targetUserId == UserGlobal.USER_USERID)
        {
            SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_OP_MUTE", _mute);
        }
    }
}
