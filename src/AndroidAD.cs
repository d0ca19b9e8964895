/*
 * Drives the ad objects held by the ADManager singleton on Android. InitAD caches the manager and
 * panel, turns HTCAD on and switches every ad container off. Each show method then activates one
 * container and switches its child ads on or off by comparing a getViveAD lookup on the current
 * data environment with 7. Hide methods switch off only the container, so child flags keep their
 * last value until the next show. InitAD must run first, since every other method reads the cached
 * manager.
 */
using BestHTTP.Authentication;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AndroidAD : AbstractAD
{
    private VideoPanel videoPanel;
    private ADManager adManager;
    /// <summary>
    /// Only HTCAD is left on; the five containers start hidden, so no ad group shows until its show
    /// method runs.
    /// </summary>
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
    /// Each child is set both ways, so a value other than 7 hides an ad that an earlier show call
    /// turned on.
    /// </summary>
    public override void showHomeAD()
    {
        adManager.HomeAD.SetActive(true);
        if(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("homeIpad") == 7)
        {
            adManager.AD_Ipad.SetActive(true);
        }
        else
        {
            adManager.AD_Ipad.SetActive(false);
        }
        if(SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("homeSwimmingPool") == 7)
        {
            Debug.Log("ADPoolActive");
            adManager.AD_Pool.SetActive(true);
        }
        else
        {
            adManager.AD_Pool.SetActive(false);
        }
    }
    /// <summary>
    /// Only HomeAD and AD_Ipad are switched off here; AD_Pool keeps the flag showHomeAD gave it.
    /// </summary>
    public override void hideHomeAD()
    {
        adManager.HomeAD.SetActive(false);
        adManager.AD_Ipad.SetActive(false);
    }

    public override void showListAD()
    {
        adManager.ListAD.SetActive(true);
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("homeMenuPic") == 7)
        {
            adManager.AD_List2D.SetActive(true);
        }
        else
        {
            adManager.AD_List2D.SetActive(false);
        }
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("homeMenuVideo") == 7)
        {
            adManager.AD_List3D.SetActive(true);
        }
        else
        {
            adManager.AD_List3D.SetActive(false);
        }
    }
    /// <summary>
    /// Only the ListAD container is switched off; the child flags set by showListAD stay as they
    /// are until the next showListAD call.
    /// </summary>
    public override void hideListAD()
    {
        adManager.ListAD.SetActive(false);
    }

    /// <summary>
    /// Sets the left, right and back player-scene ads independently from three separate keys, so
    /// any mix of them can be on at once.
    /// </summary>
    public override void showPlayerSceneAD()
    {
        adManager.PlayerSceneAD.SetActive(true);
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("playModeLeftMode") == 7)
        {
            adManager.AD_PlayerSceneLeft.SetActive(true);
        }
        else
        {
            adManager.AD_PlayerSceneLeft.SetActive(false);
        }
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("playModeRightHybrid") == 7)
        {
            adManager.AD_PlayerSceneRight.SetActive(true);
        }
        else
        {
            adManager.AD_PlayerSceneRight.SetActive(false);
        }
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("playModeBackVideo") == 7)
        {
            adManager.AD_PlayerSceneBack.SetActive(true);
        }
        else
        {
            adManager.AD_PlayerSceneBack.SetActive(false);
        }
    }
    public override void hidePlayerSceneAD()
    {
        adManager.PlayerSceneAD.SetActive(false);
    }

    /// <summary>
    /// One key, liveMode, decides AD_Live; the LiveAD container is activated whatever the result.
    /// </summary>
    public override void showLiveAD()
    {
        adManager.LiveAD.SetActive(true);
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("liveMode") == 7)
        {
            adManager.AD_Live.SetActive(true);
        }
        else
        {
            adManager.AD_Live.SetActive(false);
        }
    }
    public override void hideLiveAD()
    {
        adManager.LiveAD.SetActive(false);
    }

    /// <summary>
    /// PlayerAD is the container here; its 2D and 3D children are chosen by the videoChipPic and
    /// videoChipMode keys.
    /// </summary>
    public override void showPlayerFrontAD()
    {
        adManager.PlayerAD.SetActive(true);
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("videoChipPic") == 7)
        {
            adManager.AD_PlayerFront2D.SetActive(true);
        }
        else
        {
            adManager.AD_PlayerFront2D.SetActive(false);
        }
        if (SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.getViveAD("videoChipMode") == 7)
        {
            adManager.AD_PlayerFront3D.SetActive(true);
        }
        else
        {
            adManager.AD_PlayerFront3D.SetActive(false);
        }
    }
    public override void hidePlayerFrontAD()
    {
        adManager.PlayerAD.SetActive(false);
    }
}
