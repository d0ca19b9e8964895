/// <summary>
/// Base type whose virtual NoticeMove does nothing unless a subclass overrides it.
/// </summary>
public class BaseNoticeMove
{
	public BaseNoticeMove()
    {

    }

    public virtual void NoticeMove()
    {

    }
}
