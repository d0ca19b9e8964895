/// <summary>
/// A video type; moves the notice panel for gaze or controller input.
/// </summary>
public interface IInteractiveNoticePanelMove
{
    void GazeNoticePanelMove();
    void ControllerNoticePanelMove();
}
