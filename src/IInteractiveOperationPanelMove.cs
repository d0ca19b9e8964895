/// <summary>
/// A video type; moves the operation panel for gaze or controller input.
/// </summary>
public interface IInteractiveOperationPanelMove
{
    void GazeOperationPanelMove();
    void ControllerOperationPanelMove();
}
