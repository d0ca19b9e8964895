using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Common surface over the platform players; callers drive it through these events and members
/// without knowing which platform backs it.
/// </summary>
public abstract class AbstractPlayer
{
    public abstract Action OnPrepare { get; set; }
    public abstract Action OnPlaying { get; set; }
    public abstract Action<float> OnPositionChange { get; set; }
    public abstract Action<long> OnTimeChange { get; set; }
    public abstract Action OnPause { get; set; }
    public abstract Action OnBuffering { get; set; }
    public abstract Action OnEnd { get; set; }
    /// <summary>
    /// 视频进度（0~1）
    /// </summary>
    public abstract float Position { get; set; }
    /// <summary>
    /// 视频总时长
    /// </summary>
    public abstract long Length { get; }
    /// <summary>
    /// Playback time as reported by the backing player; the iOS side converts seconds to
    /// milliseconds before returning it.
    /// </summary>
    public abstract long Time { get; }
    /// <summary>
    /// 视频宽度
    /// </summary>
    public abstract int Width { get; }
    /// <summary>
    /// 视频高度
    /// </summary>
    public abstract int Height { get; }
    /// <summary>
    /// Both shown implementations return -1 and ignore writes, so callers cannot rely on volume
    /// control here.
    /// </summary>
    public abstract float Volume { get; set; }

    /// <summary>
    /// 初始化播放器
    /// </summary>
    public abstract void InitPlayer();
    /// <summary>
    /// Pushes current position and time to OnPositionChange and OnTimeChange; expected to be called
    /// repeatedly by the owner.
    /// </summary>
    public abstract void Breathe();
    public abstract void OnEnable();
    public abstract void OnDisable();
    public abstract IEnumerator Timer();
    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="PlayUrl">视频URL</param>
    public abstract void Play(string PlayUrl);
    /// <summary>
    /// 播放视频
    /// </summary>
    public abstract void Play();
    /// <summary>
    /// 暂停视频
    /// </summary>
    public abstract void Pause();
    /// <summary>
    /// 停止视频
    /// </summary>
    public abstract void Stop();
    /// <summary>
    /// 拖动视频
    /// </summary>
    /// <param name="value">进度</param> 
    public abstract void Seek(float value);
    /// <summary>
    /// 设置参数
    /// </summary>
    /// <param name="category">参数类目</param>
    /// <param name="name">参数名称</param>
    /// <param name="value">参数值</param>
    public abstract void SetOption(int category, string name, long value);
    /// <summary>
    /// The iOS implementation ignores both overloads, so options only take effect on Android.
    /// </summary>
    public abstract void SetOption(int category, string name, string value);
}
