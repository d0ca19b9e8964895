/*
 * Switches barrage input between Normal and Write through a single lazily created instance; each
 * value maps to one state object built in the constructor and reused on later switches. Callers
 * get back the state that ChangeState returns after the old state has been exited and the new one
 * set up and entered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandWriteBarrageLayer
{
    private HandWriteBarrageEnum currentStateEnum = HandWriteBarrageEnum.None;

    Dictionary<HandWriteBarrageEnum, BaseHandWriteBarrageState> dic = new Dictionary<HandWriteBarrageEnum, BaseHandWriteBarrageState>();

    //当前状态 
    BaseHandWriteBarrageState currentState;
    private static HandWriteBarrageLayer _instance;

    private HandWriteBarrageLayer()
    {
        dic.Add(HandWriteBarrageEnum.Normal, new HandNormalBarrageState());
        dic.Add(HandWriteBarrageEnum.Write, new HandWriteBarrageState());
    }
    public static HandWriteBarrageLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HandWriteBarrageLayer();
            }
            return _instance;
        }
    }

    public BaseHandWriteBarrageState ChangeState(HandWriteBarrageEnum writeBarrageState)
    {
        currentStateEnum = writeBarrageState;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = dic[writeBarrageState];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }


    /// <summary>
    /// Returns None before the first ChangeState, and keeps the last value after OnDestroy.
    /// </summary>
    public HandWriteBarrageEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        currentState = null;
    }
}
