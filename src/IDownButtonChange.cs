/// <summary>
/// A screen scale; places the lower buttons for a panoramic or a 3D video.
/// </summary>
public interface IDownButtonChange
{
    void PanoDownButtonChange();
    void ThreeDDownButtonChange();
}
