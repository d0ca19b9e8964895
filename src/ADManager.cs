/*
 * Holds sixteen GameObject references assigned in the Inspector on a SingletonManager-derived
 * component. It has no logic of its own, so every use of these objects happens in other classes.
 */
using UnityEngine;

public class ADManager : SingletonManager<ADManager>
{
    [Header("HTCAD")]
    public GameObject HTCAD;
    public GameObject HomeAD;
    public GameObject ListAD;
    public GameObject PlayerSceneAD;
    public GameObject PlayerAD;
    public GameObject LiveAD;
    public GameObject AD_Ipad;
    public GameObject AD_Pool;
    public GameObject AD_List2D;
    public GameObject AD_List3D;
    public GameObject AD_PlayerSceneLeft;
    public GameObject AD_PlayerSceneRight;
    public GameObject AD_PlayerSceneBack;
    public GameObject AD_PlayerFront2D;
    public GameObject AD_PlayerFront3D;
    public GameObject AD_Live;
}
