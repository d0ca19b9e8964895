/// <summary>
/// Keys of the business modules held by ModuleManager.
/// </summary>
public enum VeltaTiaModule
{
    user,
    videoListModule
}
