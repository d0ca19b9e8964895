/// <summary>
/// Hand mode panel: playing, more-videos list shown, or UI hidden.
/// </summary>
public enum HandPanelStateEnum
{
    None,
    PlayVideo,
    MoreVideo,
    HideUI
}
