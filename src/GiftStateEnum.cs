/// <summary>
/// Whether the livecast gift panel is shown.
/// </summary>
public enum GiftStateEnum
{
    None,
    Show,
    Hide
}
