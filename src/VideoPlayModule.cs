/*
 * Decides how the current video's frames are laid out and displayed, and reports the result to the
 * player view through MessageCenter. When the module is added, it subscribes to the current
 * player's OnPrepare and OnEnd. PlayNewVideo stores the video, maps its is3D/isOver/is180 flags to
 * a video type and a play mode, sends the type, and clears the barrage. On prepare, the module
 * sends a letterboxed frame size and then the play mode. For local videos flagged is3D "0", the
 * mode is worked out again from the resolution. videoType and videoPlayMode are shared between
 * these two paths, so PlayNewVideo has to run before prepare.
 */
using UnityEngine;

public class VideoPlayModule : VeltaTiaBusinessModule
{
	/// <summary>
	/// Both fields start at None and keep the values from the last PlayNewVideo until the prepare
	/// handler sends them.
	/// </summary>
	private VideoPlayModeEnum videoPlayMode = VideoPlayModeEnum.None;
	private VideoTypeEnum videoType = VideoTypeEnum.None;
		
	public override void OnBusinessAdd ()
	{
		base.OnBusinessAdd ();
		AddPlayerEvent ();
	}

	public override void OnBusinessRemove ()
	{
		base.OnBusinessRemove ();
		RemovePlayerEvent ();
	}

	public override void Execute (string eventCode, object message)
	{
		base.Execute(eventCode, message);
	}
	
	/// <summary>
	/// Set by SetVideo; the prepare handler reads its id and is3D, so it must be non-null by the
	/// time OnPrepare fires.
	/// </summary>
	VideoVo CurrentPlayVideo {
		get;
		set;
	}
	
	AbstractPlayer CurrentPlayer {
		get;
		set;
	}

	private void AddPlayerEvent()
	{
		// The handlers are attached to whichever player is current at this moment.
		CurrentPlayer = VideoManager.Instance.currentPlayer;
		CurrentPlayer.OnPrepare += __onPrepare;
		CurrentPlayer.OnEnd += __onEnd;
	}
	
	private void RemovePlayerEvent()
	{
	}
	
	private void __onPrepare ()
	{
		// The frame size is dispatched before the play mode.
		CaculateOriginalVideoRatio();
		CaculateLocalVideoRatioAndSetVideoPlayMode ();
	}
	
	private void CaculateLocalVideoRatioAndSetVideoPlayMode()
	{	
		AbstractPlayer player = VideoManager.Instance.currentPlayer;
		var videoWidth = player.Width;
		var videoHeight = player.Height;

		// Only local videos flagged is3D "0" get a mode from their resolution, using height
		// divided by width; for example, 3840x1920 gives 0.5, which matches 2:1 and is treated as
		// an original panorama.
		if (this.CurrentPlayVideo.id == "本地" && this.CurrentPlayVideo.is3D == "0")
		{
			var videoRatio = (float)videoHeight / (float)videoWidth;
			if (Mathf.Abs(videoRatio - 0.5f) <= 0.001)    //2:1
			{
				Debug.Log("LocalVideo : 2:1");
				this.videoType = VideoTypeEnum.Pano;
				this.videoPlayMode = VideoPlayModeEnum._PanoOriginal;
			}
			else if (Mathf.Abs(videoRatio - 0.25f) <= 0.0001)    //4:1
			{
				Debug.Log("LocalVideo : 4:1");
				// For a 4:1 frame such as 3840x960, a width of 1920 or more is treated as
				// left-right panorama; a narrower frame is treated as an original panorama.
				if (videoWidth >= 1920)
				{
					this.videoType = VideoTypeEnum.Pano;
					this.videoPlayMode = VideoPlayModeEnum._PanoLeftRight;
				}
				else
				{
					this.videoType = VideoTypeEnum.Pano;
					this.videoPlayMode = VideoPlayModeEnum._PanoOriginal;
				}
			}
			else if (Mathf.Abs(videoRatio - 1) <= 0.01) 
			{
				// A square frame, such as 2048x2048 (ratio 1 within 0.01), is treated as an
				// up-down panorama.
				Debug.Log("LocalVideo : 1:1");
                this.videoType = VideoTypeEnum.Pano;
				this.videoPlayMode = VideoPlayModeEnum._PanoUpDown;
			}
			else if (Mathf.Abs(videoRatio - 0.28125f) <= 0.0005)  //32:9
			{
				// A 32:9 frame, such as 3840x1080 (9/32 = 0.28125), is treated as side-by-side 3D.
				Debug.Log("LocalVideo : 32:9");
                this.videoType = VideoTypeEnum.ThreeD;
				this.videoPlayMode = VideoPlayModeEnum._3DLeftRight;
			}
			else if (Mathf.Abs(videoRatio - 0.5625f) <= 0.005 || Mathf.Abs(videoRatio - 0.66666f) <= 0.0002
			         || Mathf.Abs(videoRatio - 0.8f) <= 0.02)
			{
				// The 16:9, 3:2 and 5:4 ratios get the same type and mode as the final else
				// branch; only the log differs.
				Debug.Log("LocalVideo : 原片");
                this.videoType = VideoTypeEnum.ThreeD;
				this.videoPlayMode = VideoPlayModeEnum._2D;
			}
			else
			{
				this.videoType = VideoTypeEnum.ThreeD;
				this.videoPlayMode = VideoPlayModeEnum._2D;
			}

			//SetVideoType
			MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.SET_VIDEO_TYPE, videoType);
		}
		
		//SetVideoViewMode
		MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.SET_VIDEO_PLAY_MODE, this.videoPlayMode);
	}
	
	private void CaculateOriginalVideoRatio()
	{
		AbstractPlayer player = VideoManager.Instance.currentPlayer;
		var videoWidth = player.Width;
		var videoHeight = player.Height;

		var screenRatio = 16f / 9f;

		var videoRatio = (float)videoWidth / (float)videoHeight;

		var ratio = Vector2.zero;

		//处理左右,上下格式视频
		if (videoRatio >= 2)
		{
			// A side-by-side frame is measured per eye: 3840x1080 (ratio about 3.56) becomes
			// 1920x1080 (ratio about 1.78).
			videoWidth /= 2;
			videoRatio = (float)videoWidth / (float)videoHeight;
		}

		if (videoRatio < 1)
		{
			// A frame taller than wide is measured per eye as well: 1920x2160 (about 0.89) becomes
			// 1920x1080 (about 1.78). A square frame has ratio 1 and is not halved.
			videoHeight /= 2;
			videoRatio = (float)videoWidth / (float)videoHeight;
		}

		// Fit inside a 960x540 frame: a 2.0 ratio gives (960, 480); a 4:3 ratio gives (720, 540).
		if (videoRatio > screenRatio)
		{
			ratio = new Vector2(960, 540 * screenRatio / videoRatio);
		}
		else
		{
			ratio = new Vector2(960 * videoRatio / screenRatio, 540);
		}

		MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.SET_ORIGINAL_RATIO, ratio);
	}

	private void CaculateBarrageQueue()
	{
		VideoManager videoManager = VideoManager.Instance;
		// The queue is reloaded and clipped at time 0 only when both HistoryVideoTime and
		// SPVideoTime are zero; otherwise this method does nothing.
		if (videoManager.HistoryVideoTime == 0 && videoManager.SPVideoTime == 0)
		{
			ReloadAndClipBarrageQueue(this.CurrentPlayVideo, 0);
		}
	}
	
	private void __onEnd()
	{
	}
	
	void SetVideo(VideoVo videoVO)
	{
		this.CurrentPlayVideo = videoVO;
	}
	
	void SetPlayer(AbstractPlayer player)
	{
		this.CurrentPlayer = player;
	}

	void SetVideoTypeAndCacheVideoPlayMode()
	{
		// The checks run in order and the first match wins. For example, is3D "1", isOver "1",
		// is180 "0" matches the left-right panorama entry. Anything that matches no entry falls
		// through to ThreeD with _2D.
		VideoFeatureValueObject currentPlayVideo = new VideoFeatureValueObject(CurrentPlayVideo.is3D, CurrentPlayVideo.isOver, CurrentPlayVideo.is180);
		
		if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("0", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._Original;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("1", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._3DLeftRight;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("2", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._2D;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("3", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._3DUpDown;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-1", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._3DRightLeft;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-3", "0", "0")))
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._3DDownUp;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("0", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoOriginal;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("1", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoLeftRight;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("2", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoOriginal;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("3", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoUpDown;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-1", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoRightLeft;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-3", "1", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._PanoDownUp;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "0"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._Half2D;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "1"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._HalfLeftRight;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "2"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._Half2D;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "3"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._HalfUpDown;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "-1"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._HalfRightLeft;
		}
		else if (VideoUtils.Judege180Mode(currentPlayVideo, "-3"))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._HalfDownUp;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("0", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._Youtube2D;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("1", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._YoutubeLeftRight;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("2", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._Youtube2D;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("3", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._YoutubeUpDown;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-1", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._YoutubeLeftRight;
		}
		else if (VideoUtils.JudgeVideoMode(currentPlayVideo, new VideoFeatureValueObject("-3", "2", "0")))
		{
			this.videoType = VideoTypeEnum.Pano;
			this.videoPlayMode = VideoPlayModeEnum._YoutubeUpDown;
		}
		else
		{
			this.videoType = VideoTypeEnum.ThreeD;
			this.videoPlayMode = VideoPlayModeEnum._2D;
		}
		
		//SetVideoType
		MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.SET_VIDEO_TYPE, videoType);
	}
	
	void SetVideoSource()
	{
		VideoSourceEnum tempVideoSource = VideoSourceEnum.None;
		// "本地" maps to Local, "缓存" to Cache, and any other id maps to Network; a null id also
		// reaches the default case.
		switch (this.CurrentPlayVideo.id)
		{
		case "本地":
			tempVideoSource = VideoSourceEnum.Local;
			break;
		case "缓存":
			tempVideoSource = VideoSourceEnum.Cache;
			break;
		default:
			tempVideoSource = VideoSourceEnum.Network;
			break;
		}
		
		MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.SET_VIDEO_SOURCE, tempVideoSource);
	}

	private void ReloadAndClipBarrageQueue(VideoVo videoVO, long time)
	{
		// The queue is reloaded before it is clipped, so the clip at time applies to the fresh
		// queue.
		BarrageController.Instance.ReloadQueue();
		BarrageController.Instance.ClipQueue(time);
	}
	
	void PlayNewVideo(VideoVo videoVO)
	{
		// Has to come first, because the next call reads the flags of CurrentPlayVideo.
		this.SetVideo(videoVO);
		this.SetVideoTypeAndCacheVideoPlayMode();
		// Clears the barrage already on screen and then empties the queue.
		MessageCenter.Instance.Dispatch(AreaCode.VIDEO_PLAYER, VideoPlayEvent.CLEAN_VIEW_BARRAGE, null);
		BarrageController.Instance.ClearBarrageQueue();
	}
}
