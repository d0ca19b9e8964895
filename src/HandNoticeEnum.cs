/// <summary>
/// Hand mode notices (NoticePanel.SendHandNotice); no value is used yet.
/// </summary>
public enum HandNoticeEnum
{
}
