/*
 * Base for UI elements whose look comes from Data and a ButtonModel state of enabled, selected and
 * rollover. Setting any of these properties stores the value and calls Paint. Paint runs PaintData
 * only when Data is non-null and PaintState only when graphicGroup is set, pushing the state to
 * each SelectableGraphic. Pointer enter and exit toggle Rollover. Disabling or pausing clears it,
 * and enabling or resuming repaints.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UGUIExt;

public class LCBaseUI : MonoBehaviour, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// May be null, in which case Paint skips PaintState.
    /// </summary>
    public SelectableGraphic[] graphicGroup;
   
    private object _data;

    protected ButtonModel _state = new ButtonModel();

    #region public properties
    public virtual object Data
    {
        set
        {
            this._data = value;
            Paint();
        }
        get { return _data; }
    }

       public virtual bool Enabled
    {
        get { return this._state.enabled; }
        set
        {
            this._state.enabled = value;
            Paint();
        }
    }

    public virtual bool Selected
    {
        get { return _state.selected; }
        set
        {
            this._state.selected = value;
            Paint();
        }
    }

    public virtual bool Rollover
    {
        get
        {
            return _state.rollover;
        }

        set
        {
            this._state.rollover = value;
            Paint();
        }
    }
    #endregion
    #region public methods
    /// <summary>
    /// 刷新标签显示
    /// </summary>
    public virtual void Paint()
    {       
        // PaintData is not called for null Data, so clearing Data leaves whatever PaintData last
        // drew.
        if (Data != null)
        {
            PaintData();
        }
        if (graphicGroup != null)
        {
            PaintState();
        }
    }
  
    /// <summary>
    /// 修改数据样式样式
    /// </summary>
    public virtual void PaintData()
    {
        
    }

    public virtual void PaintState()
    {
        foreach (var variable in graphicGroup)
        {
            variable.PaintImmediately(_state);
        }
    }

    /// <summary>
    /// Reset the style.
    /// </summary>
    public virtual void Reset()
    {
        // The Data setter paints before the state is reset, and the later Paint shows the reset
        // state.
        Data = null;
        _state.Reset();
        Paint();
    }

    public virtual void OnDestroy()
    {
        graphicGroup = null;
        // Order matters: because graphicGroup is already null, the Paint that clearing Data starts
        // skips PaintState.
        Data = null;
        _state = null;
    }
    #endregion

    /// <summary>
    /// Unity call on enable.
    /// </summary>
    public virtual void OnEnable()
    {
        Paint();
    }

    public virtual void OnDisable()
    {
        // Clears hover so that a re-enabled element does not show a leftover highlight.
        Rollover = false;
    }

    public virtual void OnApplicationPause(bool isPause)
    {
        // Resuming repaints, while pausing clears hover.
        if (isPause == false)
        {
            Paint();
        }
        else
        {
            Rollover = false;
        }
    }

    #region IPointerEnterHandler, IPointerExitHandler
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        Rollover = true;
    }
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        Rollover = false;
    }
    #endregion
}
