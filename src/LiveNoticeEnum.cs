/// <summary>
/// Livecast notices (NoticePanel.SendLiveNotice); no value is used yet.
/// </summary>
public enum LiveNoticeEnum
{
}
