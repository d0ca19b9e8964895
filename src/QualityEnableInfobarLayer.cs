/*
 * Keeps one shared quality infobar state machine: the lazily built instance maps each enum value
 * to a state object, and ChangeState exits the old state, then sets up and enters the new one.
 */
using System.Collections.Generic;

public class QualityEnableInfobarLayer {
    
    private BaseQualityEnableInfobarState currentState;/// 当前的状态
    private static QualityEnableInfobarLayer _instance;
 
    private QualityEnableInfobarLayer()
    {
        dic.Add(QualityEnablelEnum.Enable, new AbleQualityState());
        dic.Add(QualityEnablelEnum.Disable, new DisableQualityState());
    }
    public static QualityEnableInfobarLayer Instance { 
        get { 
            if(_instance==null) _instance = new QualityEnableInfobarLayer();
            return _instance;
        }
    }
    
    
    
    private QualityEnablelEnum currentStateEnum = QualityEnablelEnum.None;
    
    
     private Dictionary<QualityEnablelEnum, BaseQualityEnableInfobarState> dic = new Dictionary<QualityEnablelEnum, BaseQualityEnableInfobarState>();
    
    
    
    public BaseQualityEnableInfobarState ChangeState(QualityEnablelEnum qualityEnable)
    {
        currentStateEnum = qualityEnable;
        if (currentState != null)
            currentState.OnStateExit();// 调用退出方法
        // None isn't registered, so it throws KeyNotFoundException here, after the enum is already
        // set and the old state exited.
        currentState = dic[qualityEnable];
        currentState.SetParam();
        currentState.OnStateEnter();// 调用进入方法
        return currentState;
    }
    
    public QualityEnablelEnum GetState()
    {
        return currentStateEnum;
    }
    public void OnDestroy()
    {
        // The next ChangeState then skips OnStateExit; GetState still returns the last value.
        currentState = null;
    }
}
