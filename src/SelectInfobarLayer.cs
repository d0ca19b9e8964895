/*
 * Runs one shared state machine for the selection infobar: the lazily built instance holds a state
 * object per selection value, and ChangeState exits the current state before calling SetParam and
 * OnStateEnter on the new one.
 */
using System.Collections.Generic;

public class SelectInfobarLayer {
    
    private BaseSelectInfobarState currentState;/// 当前的状态
    private static SelectInfobarLayer _instance;
 
    private SelectInfobarLayer()
    {
        // Each state object is created once here and reused on every later switch to its value.
        dic.Add(SelectEnum.Normal, new NormalSelectState());
        dic.Add(SelectEnum.Mode, new ModeSelectInfobarState());
        dic.Add(SelectEnum.Quality, new QualitySelectInfobarState());
        dic.Add(SelectEnum.Ratio, new RatioSelectInfobarState());
        dic.Add(SelectEnum.Scale, new ScaleSelectInfobarState());
        dic.Add(SelectEnum.Volume, new VolumeSelectInfobarState());
        dic.Add(SelectEnum.Brightness, new BrightnessSelectInfobarState());
    }
    public static SelectInfobarLayer Instance { 
        get { 
            if(_instance==null) _instance = new SelectInfobarLayer();
            return _instance;
        }
    }
    
    
    
    private SelectEnum currentStateEnum = SelectEnum.None;
    
    
     private Dictionary<SelectEnum, BaseSelectInfobarState> dic = new Dictionary<SelectEnum, BaseSelectInfobarState>();
    
    
    
    public BaseSelectInfobarState ChangeState(SelectEnum select)
    {
        currentStateEnum = select;
        if (currentState != null)
            currentState.OnStateExit();// 调用退出方法
        // Choosing the current value again exits and re-enters the same object; None throws
        // KeyNotFoundException.
        currentState = dic[select];
        currentState.SetParam();
        currentState.OnStateEnter();// 调用进入方法
        return currentState;
    }
    
    public SelectEnum GetState()
    {
        return currentStateEnum;
    }
    public void OnDestroy()
    {
        // Keeps currentStateEnum and dic intact.
        currentState = null;
    }
}
