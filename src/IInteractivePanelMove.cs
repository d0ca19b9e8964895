/// <summary>
/// An input method; it moves the notice and operation panels of the current video type.
/// </summary>
public interface IInteractivePanelMove
{
    void NoticePanelMoveByVideoType(IInteractiveNoticePanelMove interactiveNoticePanelMove);
    void OperationPanelMoveByVideoType(IInteractiveOperationPanelMove interactiveOperationPanelMove);
}
