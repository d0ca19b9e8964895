/*
 * Holds one shared state machine for the infobar that shows the video type, switching between the
 * state objects for each type. A ChangeState call exits the current state, then runs SetParam and
 * enter on the newly looked-up one.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoTypeInfobarLayer {
    private BaseVideoTypeInfobarState currentState;
    private static VideoTypeInfobarLayer _instance;
    private VideoTypeInfobarEnum currentStateEnum = VideoTypeInfobarEnum.None;

    private Dictionary<VideoTypeInfobarEnum, BaseVideoTypeInfobarState> dic = new Dictionary<VideoTypeInfobarEnum, BaseVideoTypeInfobarState>();

    /// <summary>
    /// Only Pano and ThreeD are registered, so ChangeState with None throws KeyNotFoundException at
    /// the lookup, after the old state has already exited.
    /// </summary>
    private VideoTypeInfobarLayer() {
        dic.Add(VideoTypeInfobarEnum.Pano, new PanoVideoTypeInfobarState());
        dic.Add(VideoTypeInfobarEnum.ThreeD, new ThreeDVideoTypeInfobarState());
    }

    public static VideoTypeInfobarLayer Instance {
        get {
            if (_instance == null) {
                _instance = new VideoTypeInfobarLayer();
            }

            return _instance;
        }
    }

    public BaseVideoTypeInfobarState ChangeState(VideoTypeInfobarEnum videoTypeInfobar) {
        this.currentStateEnum = videoTypeInfobar;
        if (currentState != null) {
            currentState.OnStateExit();
        }

        currentState = dic[videoTypeInfobar];

        currentState.SetParam();

        currentState.OnStateEnter();

        return currentState;
    }

    public VideoTypeInfobarEnum GetState() {
        return this.currentStateEnum;
    }

    public void OnDestroy() {
        currentState = null;
    }
}
