/// <summary>
/// Subclass of BaseNoticeMove whose NoticeMove override is also empty.
/// </summary>
public class HandNoticeMove:BaseNoticeMove
{
	public HandNoticeMove()
    {

    }

    public override void NoticeMove()
    {

    }
}
