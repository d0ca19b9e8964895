/// <summary>
/// Hand mode: network or local video.
/// </summary>
public enum HandIslocalEnum
{
    None,
    Network,
    Local
}
