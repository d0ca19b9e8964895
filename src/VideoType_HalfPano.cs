/*
 * Half-pano type that inherits all VideoType_Pano behaviour and re-lists its interfaces.
 */
using UnityEngine;

public class VideoType_HalfPano :VideoType_Pano,
ICursorTriggerChange,
IInteractiveNoticePanelMove,
IInteractiveOperationPanelMove,
IPlayerCanvasMove,
IScaleDownButtonMove
{
}
