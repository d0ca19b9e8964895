/*
 * Sends COMMAND_LIVE_START with the payload's liveurl, or with an empty string when that key is
 * absent.
 */
using System;
using System.Collections.Generic;

public class LiveStartCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        string liveUrl = data.ContainsKey("liveurl") ? Convert.ToString(data["liveurl"]) : string.Empty;
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_LIVE_START", liveUrl);
    }
}
