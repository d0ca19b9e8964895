/// <summary>
/// Holds shared string constants naming playback sources and player kinds, so callers use the same
/// labels.
/// </summary>
public class UmengConst
{
    public const string ONLINE = "在线";
    public const string CACHE = "缓存";
    public const string HANDPLAYER = "PanPlayer";
    public const string THREEDPLAYER = "Unity3DPlayer";
    public const string PANOPLAYER = "UnityPanPlayer";
    public const string LIVEPLAYER = "UnityLivePlayer";
}
