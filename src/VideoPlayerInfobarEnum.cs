/// <summary>
/// Player state shown by the info bar.
/// </summary>
public enum VideoPlayerInfobarEnum
{
    None,
    Notready,
    Loading,
    Playing,
    Pause,
    End
}
