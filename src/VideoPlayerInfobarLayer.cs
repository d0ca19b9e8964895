/*
 * Holds one shared state machine for the video player's infobar, mapping each player status to a
 * prebuilt state object. ChangeState runs the old state's exit, then the new state's SetParam and
 * enter, and GetState returns the last requested status.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoPlayerInfobarLayer {
    private BaseVideoPlayerInfobarState currentState;
    private static VideoPlayerInfobarLayer _instance;
    private VideoPlayerInfobarEnum currentStateEnum = VideoPlayerInfobarEnum.None;    

    /// <summary>
    /// The state objects are built once and reused, so re-entering a status reuses the same object;
    /// None gets its own NotReadyInfobarState, separate from the one for Notready.
    /// </summary>
    private Dictionary<VideoPlayerInfobarEnum, BaseVideoPlayerInfobarState> dic = new Dictionary<VideoPlayerInfobarEnum, BaseVideoPlayerInfobarState>();

    private VideoPlayerInfobarLayer() {
        dic.Add(VideoPlayerInfobarEnum.Notready, new NotReadyInfobarState());
        dic.Add(VideoPlayerInfobarEnum.Loading, new LoadingInfobarState());
        dic.Add(VideoPlayerInfobarEnum.Playing, new PlayingInfobarState());
        dic.Add(VideoPlayerInfobarEnum.Pause, new PauseInfobarState());
        dic.Add(VideoPlayerInfobarEnum.End, new EndInfobarState());
        dic.Add(VideoPlayerInfobarEnum.None, new NotReadyInfobarState());
    }

    public static VideoPlayerInfobarLayer Instance {
        get {
            if (_instance == null) {
                _instance = new  VideoPlayerInfobarLayer();
            }

            return _instance;
        }
    }

    public BaseVideoPlayerInfobarState ChangeState(VideoPlayerInfobarEnum videoPlayerInfobar) {
        this.currentStateEnum = videoPlayerInfobar;
        if (currentState != null) {
            currentState.OnStateExit();
        }

        currentState = dic[videoPlayerInfobar];

        currentState.SetParam();

        currentState.OnStateEnter();

        return currentState;
    }

    public VideoPlayerInfobarEnum GetState() {
        return this.currentStateEnum;
    }

    /// <summary>
    /// Only the active state is cleared, so the next ChangeState skips OnStateExit, while GetState
    /// still reports the old status.
    /// </summary>
    public void OnDestroy() {
        currentState = null;
    }
    
}
