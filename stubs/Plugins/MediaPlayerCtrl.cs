// Stand-in for the Android video player plugin's MediaPlayerCtrl (Easy Movie Texture style), written
// from AndroidPlayer.cs / AndroidLivePlayer.cs (and the fields in VideoManager / LCLiveManager).
// There is no decoder: Load gets the film "ready" on the next frame (OnVideoFirstFrameReady) and
// starts playing; the position then advances with game time while playing, and OnEnd fires at the
// end. Length and size come from the host settings (AndroidJavaObject.HostAnswers keys
// "videoDuration" in ms, "videoWidth", "videoHeight"), else 120000 ms, 1920 x 1080.
// Every load, play, pause, stop and seek prints one "[player] ..." line.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void PlayerEvent();

    private const int DefaultDuration = 120000;
    private const int DefaultWidth = 1920;
    private const int DefaultHeight = 1080;

    private enum State
    {
        Empty,
        Loading,
        Playing,
        Paused,
        Stopped,
        End
    }

    /// <summary>The URL or path of the film last loaded.</summary>
    public string m_strFileName;

    /// <summary>Raised once per Load, on the frame the film is ready; playback starts then.</summary>
    public PlayerEvent OnVideoFirstFrameReady;

    /// <summary>Raised when the position reaches the end while playing.</summary>
    public PlayerEvent OnEnd;

    private State state = State.Empty;
    // Whether the loaded film's length and size are known (after its first frame).
    private bool ready;
    // Whether the film starts playing when it gets ready (a Pause during loading clears it).
    private bool playWhenReady;
    private int loadFrame;
    private double positionMs;
    private int durationMs;
    private int width;
    private int height;

    #region Control

    public void Load(string url)
    {
        Debug.Log("[player] Load " + url);
        m_strFileName = url;
        BeginLoad();
    }

    public void Play()
    {
        Debug.Log("[player] Play");
        switch (state)
        {
            case State.Loading:
                playWhenReady = true;
                break;
            case State.Paused:
                state = State.Playing;
                break;
            case State.Stopped:
            case State.End:
                if (ready)
                {
                    if (state == State.End)
                    {
                        positionMs = 0;
                    }
                    state = State.Playing;
                }
                else if (!string.IsNullOrEmpty(m_strFileName))
                {
                    // Stopped: the film is no longer ready, so it is loaded again.
                    BeginLoad();
                }
                break;
        }
    }

    public void Pause()
    {
        Debug.Log("[player] Pause");
        if (state == State.Playing)
        {
            state = State.Paused;
        }
        else if (state == State.Loading)
        {
            playWhenReady = false;
        }
    }

    /// <summary>
    /// Stops playback and goes back to the start; a load still pending is cancelled, and the film
    /// is no longer ready (its length unknown) until it is loaded again.
    /// </summary>
    public void Stop()
    {
        Debug.Log("[player] Stop");
        if (state != State.Empty)
        {
            state = State.Stopped;
        }
        ready = false;
        positionMs = 0;
    }

    #endregion

    #region Position

    /// <summary>Current position in ms.</summary>
    public int GetSeekPosition()
    {
        return (int)positionMs;
    }

    /// <summary>Current position as a fraction 0..1 of the film; 0 until the film is ready.</summary>
    public float GetSeekBarValue()
    {
        if (!ready || durationMs <= 0)
        {
            return 0f;
        }
        return (float)(positionMs / durationMs);
    }

    /// <summary>Seeks to a fraction 0..1 of the film; ignored until the film is ready.</summary>
    public void SetSeekBarValue(float value)
    {
        if (!ready)
        {
            Debug.Log("[player] Seek " + value.ToString(CultureInfo.InvariantCulture) + " ignored: not ready");
            return;
        }
        float fraction = Mathf.Clamp01(value);
        positionMs = (double)fraction * durationMs;
        Debug.Log("[player] Seek " + fraction.ToString(CultureInfo.InvariantCulture) + " (" + (int)positionMs + " ms)");
    }

    #endregion

    #region Media

    /// <summary>Length in ms; -1 (unknown) while the film is not ready.</summary>
    public int GetDuration()
    {
        return ready ? durationMs : -1;
    }

    /// <summary>Width in pixels; 0 until the film is ready.</summary>
    public int GetVideoWidth()
    {
        return ready ? width : 0;
    }

    /// <summary>Height in pixels; 0 until the film is ready.</summary>
    public int GetVideoHeight()
    {
        return ready ? height : 0;
    }

    public void SetOption(int category, string name, long value)
    {
        Debug.Log("[player] SetOption " + category + " " + name + "=" + value);
    }

    public void SetOption(int category, string name, string value)
    {
        Debug.Log("[player] SetOption " + category + " " + name + "=" + value);
    }

    #endregion

    private void BeginLoad()
    {
        state = State.Loading;
        ready = false;
        playWhenReady = true;
        positionMs = 0;
        loadFrame = Time.frameCount;
    }

    private void Update()
    {
        if (state == State.Loading)
        {
            // Ready on the first frame after the one Load was called in.
            if (Time.frameCount > loadFrame)
            {
                durationMs = HostInt("videoDuration", DefaultDuration);
                width = HostInt("videoWidth", DefaultWidth);
                height = HostInt("videoHeight", DefaultHeight);
                ready = true;
                state = playWhenReady ? State.Playing : State.Paused;
                Debug.Log("[player] Ready " + m_strFileName + " " + width + "x" + height + " " + durationMs + " ms");
                if (OnVideoFirstFrameReady != null)
                {
                    OnVideoFirstFrameReady();
                }
            }
            return;
        }
        if (state == State.Playing)
        {
            positionMs += Time.deltaTime * 1000.0;
            if (positionMs >= durationMs)
            {
                positionMs = durationMs;
                state = State.End;
                Debug.Log("[player] End " + m_strFileName);
                if (OnEnd != null)
                {
                    OnEnd();
                }
            }
        }
    }

    private static int HostInt(string key, int fallback)
    {
        Dictionary<string, string> answers = AndroidJavaObject.HostAnswers;
        string text;
        double value;
        if (answers != null && answers.TryGetValue(key, out text) && text != null
            && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
            && value > 0)
        {
            return (int)value;
        }
        return fallback;
    }
}
