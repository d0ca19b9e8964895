/// <summary>
/// A quality state; switches the stream quality.
/// </summary>
public interface IChangeQuality
{
    void ChangeQuality();
}
