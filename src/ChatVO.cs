/// <summary>
/// 聊天vo
/// </summary>
public class ChatVO
{
    /// <summary>
    /// 用户等级
    /// </summary>
    public int userLevel;
    /// <summary>
    /// 聊天类型
    /// </summary>
    public ChatType chatType = ChatType.None;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nickName = string.Empty;
    /// <summary>
    /// 评论内容
    /// </summary>
    public string comment = string.Empty;
}
