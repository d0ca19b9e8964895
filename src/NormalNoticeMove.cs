/// <summary>
/// Subclass of BaseNoticeMove whose NoticeMove override is also empty.
/// </summary>
public class NormalNoticeMove:BaseNoticeMove
{
	public NormalNoticeMove()
    {

    }

    public override void NoticeMove()
    {

    }
}
