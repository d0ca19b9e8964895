/// <summary>
/// A video type; places the operation panel.
/// </summary>
public interface IOperationPositionChange
{
    void OperationPositionChange();
}
