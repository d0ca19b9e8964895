/// <summary>
/// Where the playing video comes from, as the info bar shows it.
/// </summary>
public enum IsLocalEnum
{
    None,
    Network,
    Local,
    Cache
}
