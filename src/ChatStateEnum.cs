/// <summary>
/// Whether the livecast chat panel is shown.
/// </summary>
public enum ChatStateEnum
{
    None,
    Show,
    Hide
}
