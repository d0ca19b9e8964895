/// <summary>
/// Subclass of BaseNoticeMove whose NoticeMove override is also empty.
/// </summary>
public class PanoNoticeMove:BaseNoticeMove
{
	public PanoNoticeMove()
    {
        
    }

    public override void NoticeMove()
    {

    }
}
