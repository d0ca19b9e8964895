/*
 * Video-type base that fills several placement roles. Set(IInteractivePanelMove) keeps an
 * interaction strategy and fetches the video and infobar panels. Breathe hands this object to that
 * strategy to place the notice and operation panels, then runs the cursor hook; Change runs the
 * operation-position and canvas hooks. The gaze, controller and down-button hooks are empty for
 * subclasses to fill.
 */
using UnityEngine;

public class BaseVideoType :
ICursorTriggerChange,
IInteractiveNoticePanelMove,
IInteractiveOperationPanelMove,
IOperationPositionChange,
IPlayerCanvasMove,
IScaleDownButtonMove

{
	protected IInteractivePanelMove currentInteractivePanelMove;
	protected VideoPanel videoPanel;
	protected VideoInfobarPanel videoInfobarPanel;


    public virtual void SetInteractivePanelMoveParam(IInteractivePanelMove interactivePanelMove)
    {
        currentInteractivePanelMove = interactivePanelMove;
    }

    public virtual void SetPanelParam()
    {
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        videoInfobarPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);
    }
    
	public virtual void CursorTriggerChange()
	{
        
	}

	public virtual void PlayerCanvasMove()
	{
	}

	public virtual void NoticePanelMove()
	{
		// Passes this object to the strategy stored by Set(IInteractivePanelMove); before that
		// call the field is null and this throws.
		currentInteractivePanelMove.NoticePanelMoveByVideoType (this);
	}

	public virtual void GazeNoticePanelMove()
	{
	}

	public virtual void ControllerNoticePanelMove()
	{
	}

	public virtual void OperationPanelMove()
	{
		currentInteractivePanelMove.OperationPanelMoveByVideoType (this);
	}

	public virtual void GazeOperationPanelMove()
	{
	}

	public virtual void ControllerOperationPanelMove()
	{

	}

	public virtual void DownButtonMoveByScale(IDownButtonChange downButtonChange)
	{
	}

	public virtual void OperationPositionChange()
	{
	}

    /// <summary>
    /// Leaves both panels and the strategy unset; only the overload taking an IInteractivePanelMove
    /// prepares Breathe.
    /// </summary>
    public void Set()
    {
    }

	public void Set(IInteractivePanelMove interactivePanelMove)
	{
		SetInteractivePanelMoveParam (interactivePanelMove);
		SetPanelParam ();
	}

    public void Breathe()
	{
		NoticePanelMove ();
		// Runs after the notice panel is placed, using the same stored strategy.
		OperationPanelMove ();
      
        CursorTriggerChange();
	}
    public void Change()
	{
		OperationPositionChange ();
		PlayerCanvasMove ();
	}

}
