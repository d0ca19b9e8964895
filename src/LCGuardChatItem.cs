/// <summary>
/// Chat line of a guard (a viewer with the guard package): the name carries the 【守护】 mark and
/// the line is shown in gold.
/// </summary>
public class LCGuardChatItem : LCChatItem
{
    public override string Comment
    {
        set
        {
            SetCommentText("<color=#ffd544>【守护】\u2009" + NickName + ":" + value + "</color>");
        }
    }
}
