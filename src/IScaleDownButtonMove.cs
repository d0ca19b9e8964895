/// <summary>
/// A video type; moves the lower buttons for the current scale.
/// </summary>
public interface IScaleDownButtonMove
{
    void DownButtonMoveByScale(IDownButtonChange downButtonChange);
}
