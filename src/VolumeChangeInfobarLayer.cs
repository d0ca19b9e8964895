/*
 * Holds one shared state machine for the volume-change infobar, mapping Up, Down and Normal to
 * reusable state objects. ChangeState exits the current state, then sets up and enters the
 * requested one, which it also returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolumeChangeInfobarLayer {
    private BaseVolumeChangeInfobarState currentState;
    private static VolumeChangeInfobarLayer _instance;
    private VolumeChangeEnum currentStateEnum = VolumeChangeEnum.None;

    private Dictionary<VolumeChangeEnum, BaseVolumeChangeInfobarState> dic = new Dictionary<VolumeChangeEnum, BaseVolumeChangeInfobarState>();

    /// <summary>
    /// None is not a key, so asking for it throws at the lookup; before any ChangeState call,
    /// GetState returns None.
    /// </summary>
    private VolumeChangeInfobarLayer() {
        dic.Add(VolumeChangeEnum.Up, new VolumeUpInfobarState());
        dic.Add(VolumeChangeEnum.Down, new VolumeDownInfobarState());
        dic.Add(VolumeChangeEnum.Normal, new VolumeNormalInfobarState());
    }

    public static VolumeChangeInfobarLayer Instance {
        get {
            if (_instance == null) {
                _instance = new VolumeChangeInfobarLayer();
            }

            return _instance;
        }
    }

    public BaseVolumeChangeInfobarState ChangeState(VolumeChangeEnum volumeChange) {
        this.currentStateEnum = volumeChange;
        if (currentState != null) {
            currentState.OnStateExit();
        }

        currentState = dic[volumeChange];

        currentState.SetParam();

        currentState.OnStateEnter();

        return currentState;
    }

    public VolumeChangeEnum GetState() {
        return this.currentStateEnum;
    }

    /// <summary>
    /// After this, the next ChangeState will not call OnStateExit on the state that was active.
    /// </summary>
    public void OnDestroy() {
        currentState = null;
    }
}
