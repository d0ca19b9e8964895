/*
 * Declares the platform-neutral ad contract: one InitAD setup call, then paired show and hide
 * calls for the home, list, player scene, live and player-front ad groups.
 */
using BestHTTP.Authentication;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class AbstractAD
{
    public abstract void InitAD();

    public abstract void showHomeAD();
    public abstract void hideHomeAD();

    public abstract void showListAD();
    public abstract void hideListAD();

    public abstract void showPlayerSceneAD();
    public abstract void hidePlayerSceneAD();

    public abstract void showLiveAD();
    public abstract void hideLiveAD();

    public abstract void showPlayerFrontAD();
    public abstract void hidePlayerFrontAD();

}
