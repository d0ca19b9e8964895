/// <summary>
/// Chat line for a gift: the comment is the "送了N个gift" text, shown in gold after the name.
/// </summary>
public class LCGiftChatItem : LCChatItem
{
    public override string Comment
    {
        set
        {
            SetCommentText("<color=#a3a3a3>" + NickName + "\u2009</color><color=#ffd544>" + value + "</color>");
        }
    }
}
