/// <summary>
/// Whether the info bar is shown, hidden or locked.
/// </summary>
public enum DisplayEnum
{
    None,
    Show,
    Hide,
    Lock
}
