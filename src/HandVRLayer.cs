/*
 * Tracks which of the three hand and VR modes is active through one lazily built instance whose
 * dictionary holds a reused state per mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandVRLayer
{
    private HandVREnum currentStateEnum = HandVREnum.None;

    Dictionary<HandVREnum, BaseHandVRState> dic = new Dictionary<HandVREnum, BaseHandVRState>();

    //当前状态 
    BaseHandVRState currentState;
    private static HandVRLayer _instance;

    private HandVRLayer()
    {
        dic.Add(HandVREnum.Hand, new HandState());
        dic.Add(HandVREnum.VR, new HandVRState());
        dic.Add(HandVREnum.HandNone, new HandNoneState());
    }
    public static HandVRLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HandVRLayer();
            }
            return _instance;
        }
    }

    public BaseHandVRState ChangeState(HandVREnum handState)
    {
        // Recorded before the lookup, so GetState already reports the new mode while the exit and
        // entry hooks run.
        currentStateEnum = handState;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        // SetParam is called before OnStateEnter on every switch, including a repeat request for
        // the active mode, which exits and re-enters the same object.
        currentState = dic[handState];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }


    public HandVREnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        currentState = null;
    }
}
