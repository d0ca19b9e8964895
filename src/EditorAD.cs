/*
 * Editor ad policy: InitAD caches ADManager and switches HTCAD and every ad container off, and the
 * show methods do nothing, so no ad is displayed in this mode. Hide methods still deactivate their
 * container, which needs InitAD to have run first.
 */
using BestHTTP.Authentication;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EditorAD : AbstractAD
{
    private VideoPanel videoPanel;
    private ADManager adManager;
    /// <summary>
    /// Unlike the Android and iOS versions, HTCAD is also hidden here.
    /// </summary>
    public override void InitAD()
    {
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        adManager = SingletonManager<ADManager>.Instance;

        adManager.HTCAD.SetActive(false);
        adManager.HomeAD.SetActive(false);
        adManager.ListAD.SetActive(false);
        adManager.PlayerSceneAD.SetActive(false);
        adManager.PlayerAD.SetActive(false);
        adManager.LiveAD.SetActive(false);
    }

    /// <summary>
    /// Empty, so HomeAD stays off as InitAD left it.
    /// </summary>
    public override void showHomeAD()
    {
    }
    public override void hideHomeAD()
    {
        adManager.HomeAD.SetActive(false);
    }

    public override void showListAD()
    {
    }
    public override void hideListAD()
    {
        adManager.ListAD.SetActive(false);
    }

    public override void showPlayerSceneAD()
    {
    }
    public override void hidePlayerSceneAD()
    {
        adManager.PlayerSceneAD.SetActive(false);
    }

    public override void showLiveAD()
    {
    }
    public override void hideLiveAD()
    {
        adManager.LiveAD.SetActive(false);
    }

    public override void showPlayerFrontAD()
    {
    }
    public override void hidePlayerFrontAD()
    {
        adManager.PlayerAD.SetActive(false);
    }
}
