/// <summary>
/// Kind of a livecast chat line.
/// </summary>
public enum ChatType
{
    None,
    AnchorChat,
    UserChat,
    UserGuardChat,
    GiftInfo,
    RoomNotice,
    SystemNotice,
    ServerChat
}
