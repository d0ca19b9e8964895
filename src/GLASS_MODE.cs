/// <summary>
/// Display modes of the iOS player; iOSDataExchange maps the Android play mode numbers to them.
/// </summary>
public enum GLASS_MODE
{
    GLASS_MODE_DEFAULT,
    GLASS_MODE_VR_2D_CLASSIC,
    GLASS_MODE_VR_SIDE_BY_SIDE,
    GLASS_MODE_IMMERSIVE_3D,
    GLASS_MODE_IMMERSIVE_3D_SIDE_BY_SIDE,
    GLASS_MODE_IMMERSIVE_360,
    GLASS_MODE_IMMERSIVE_360_SIDE_BY_SIDE,
    GLASS_MODE_FACTORY
}
