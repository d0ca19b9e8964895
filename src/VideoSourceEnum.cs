/// <summary>
/// Where the video is played from.
/// </summary>
public enum VideoSourceEnum
{
    None,
    Network,
    Local,
    Cache
}
