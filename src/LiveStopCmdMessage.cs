/*
 * Sends COMMAND_LIVE_STOP with no payload and ignores the incoming data.
 */
using System.Collections.Generic;

public class LiveStopCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_LIVE_STOP", null);
    }
}
