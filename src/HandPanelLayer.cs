/*
 * Keeps one shared panel state machine: the lazily created instance maps each panel value to a
 * state object built once, and ChangeState exits the current state, then sets up and enters the
 * chosen one. GetState reports the last requested value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandPanelLayer
{
    private HandPanelStateEnum currentStateEnum = HandPanelStateEnum.None;

    Dictionary<HandPanelStateEnum, BaseHandPanelState> dic = new Dictionary<HandPanelStateEnum, BaseHandPanelState>();

    //当前状态 
    BaseHandPanelState currentState;
    private static HandPanelLayer _instance;

    private HandPanelLayer()
    {
        dic.Add(HandPanelStateEnum.MoreVideo, new HandMoreVideoState());
        dic.Add(HandPanelStateEnum.PlayVideo, new HandPlayVideoState());
        dic.Add(HandPanelStateEnum.HideUI, new HandHideVideoState());
    }
    public static HandPanelLayer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HandPanelLayer();
            }
            return _instance;
        }
    }

    public BaseHandPanelState ChangeState(HandPanelStateEnum panelState)
    {
        currentStateEnum = panelState;
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        // Requesting the current value again exits and re-enters the same reused object; None has
        // no entry, so passing it throws KeyNotFoundException.
        currentState = dic[panelState];
        currentState.SetParam();
        currentState.OnStateEnter();
        return currentState;
    }


    public HandPanelStateEnum GetState()
    {
        return currentStateEnum;
    }

    public void OnDestroy()
    {
        currentState = null;
    }
}
