/*
 * iOS ad policy: InitAD caches ADManager, turns HTCAD on and hides the five ad containers, and
 * every show and hide method is empty. After InitAD, the containers therefore stay hidden unless
 * other code activates them.
 */
using BestHTTP.Authentication;
using UnityEngine;
using UnityEngine.SceneManagement;

public class iOSAD : AbstractAD
{
    private VideoPanel videoPanel;
    private ADManager adManager;
    public override void InitAD()
    {
        videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        adManager = SingletonManager<ADManager>.Instance;

        adManager.HTCAD.SetActive(true);
        adManager.HomeAD.SetActive(false);
        adManager.ListAD.SetActive(false);
        adManager.PlayerSceneAD.SetActive(false);
        adManager.PlayerAD.SetActive(false);
        adManager.LiveAD.SetActive(false);
    }

    /// <summary>
    /// Empty, so this class consults none of the getViveAD keys on this platform.
    /// </summary>
    public override void showHomeAD()
    {
    }
    public override void hideHomeAD()
    {
    }

    public override void showListAD()
    {
    }
    public override void hideListAD()
    {
    }

    public override void showPlayerSceneAD()
    {
    }
    public override void hidePlayerSceneAD()
    {
    }

    public override void showLiveAD()
    {
    }
    public override void hideLiveAD()
    {
    }

    public override void showPlayerFrontAD()
    {
    }
    public override void hidePlayerFrontAD()
    {
    }
}
