using System.Collections;
using UnityEngine;

/// <summary>
/// The gaze cursor and the view recentering. The panels say whether the cursor is wanted through
/// isShowCursor; the cursor object follows it every frame, and stays hidden while ExitProtect is
/// set. Recentering turns the view back to the user's current heading.
/// </summary>
public class UIManager : SingletonManager<UIManager>
{
    #region 数据

    /// <summary>
    /// The gaze cursor (reticle) object.
    /// </summary>
    public GameObject cursor;

    [HideInInspector]
    public bool isShowCursor = true;

    /// <summary>
    /// Set while Unity is being left (iOS exit) and the screen turns; the cursor is hidden and
    /// recenter requests are dropped meanwhile, since the heading is not settled.
    /// </summary>
    [HideInInspector]
    public bool ExitProtect = false;

    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    #endregion

    void Update()
    {
        if (cursor != null)
        {
            cursor.EMSetActive(isShowCursor && !ExitProtect);
        }
    }

    #region 对中

    /// <summary>
    /// Recenters the view now (the recenter buttons of the main and list pages and of 3D films).
    /// </summary>
    public void Recenter()
    {
        if (ExitProtect)
        {
            return;
        }
        Debug.Log("Recenter");
        GvrViewer.Instance.Recenter();
    }

    /// <summary>
    /// Recenters at the end of the frame. Its callers ask for it while the same frame is still
    /// switching the view (panorama films, hand mode, entering the live room), so the recenter
    /// comes after those changes.
    /// </summary>
    public void DoRencenter()
    {
        if (!gameObject.activeInHierarchy)
        {
            Recenter();
            return;
        }
        StartCoroutine(RecenterAtEndOfFrame());
    }

    /// <summary>
    /// The recenter that ends the fade on entering Unity: the first heading the user sees.
    /// </summary>
    public void FirstRecenter()
    {
        Debug.Log("FirstRecenter");
        Recenter();
    }

    private IEnumerator RecenterAtEndOfFrame()
    {
        yield return waitForEndOfFrame;
        Recenter();
    }

    #endregion

    #region 手持

    /// <summary>
    /// Goes back from the VR player to the hand (portrait) panel and keeps the film playing: the
    /// reverse of HandPanel's VR button. needStopVideo is cleared while the player panel exits, so
    /// the film is not stopped, and set again right after.
    /// </summary>
    public void ReturnHand()
    {
        PanelManager panelManager = SingletonManager<PanelManager>.Instance;
        VideoPanel videoPanel = panelManager.GetPanel<VideoPanel>(PanelType.VideoPanel);
        VideoInfobarPanel videoInfobarPanel = panelManager.GetPanel<VideoInfobarPanel>(PanelType.VideoInfobarPanel);

        videoInfobarPanel.needStopVideo = false;
        panelManager.HidePanel(false);
        panelManager.ShowPanel(PanelType.HandPanel, false);
        videoInfobarPanel.needStopVideo = true;

        // The hand panel's entry has already put the VR state back to Hand; the film's mode and
        // state are applied again, as the VR button does for the player panel.
        videoPanel.setMode(videoInfobarPanel.currentVideo);
        videoPanel.setUI(videoInfobarPanel.currentVideo);
        videoPanel.setVideoMode(videoPanel.currentVideoMode);
        videoPanel.setBarrage(videoPanel.currentBarrageEnum, true);
        videoPanel.setPlayerInfobarState(videoPanel.currentPlayerInfobarEnum);
    }

    #endregion
}
