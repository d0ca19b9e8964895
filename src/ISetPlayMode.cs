/// <summary>
/// A play mode that sets up the cameras and screens for its layout.
/// </summary>
public interface ISetPlayMode
{
    void SetPlayMode();
}
