/*
 * Turns a member-join payload into a UserComeinVO holding id, nickname and level, and sends it as
 * COMMAND_MEMBER_ADD. A missing key becomes an empty string.
 */
using System;
using System.Collections.Generic;

public class MemberAddCmdMessage : BaseCmdMessage
{
    public override void HandleMessage(Dictionary<string, object> data)
    {
        string userId = data.ContainsKey("userid") ? Convert.ToString(data["userid"]) : string.Empty;
        string nickName = data.ContainsKey("nickname") ? Convert.ToString(data["nickname"]) : string.Empty;
        string level = data.ContainsKey("level") ? Convert.ToString(data["level"]) : string.Empty;
        int value = -1;
        // Level stays -1 when it is missing or when userid starts with anon. For example, userid
        // anon12 with level 5 gives -1, while user7 with level 5 gives 5. A non-numeric level
        // throws FormatException.
        if (!string.IsNullOrEmpty(level) && !userId.StartsWith("anon"))
        {
            value = Convert.ToInt32(level);
        }
        else
        {
            value = -1;
        }
        
        
        UserComeinVO vo = new UserComeinVO();
        vo.userId = userId;
        vo.userName = nickName;
        vo.level = value;
        SingletonManager<LCMessageCenter>.Instance.LCSendMessage("COMMAND_MEMBER_ADD", vo);
    }
}
