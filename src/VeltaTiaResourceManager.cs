/*
 * Holds inspector-assigned prefabs, skybox and shader materials and level-badge sprites on one
 * singleton, which code such as DarknessFade reads through Instance.
 */
using UnityEngine;

public class VeltaTiaResourceManager : SingletonManager<VeltaTiaResourceManager>
{
    public GameObject loadImg;
    public GameObject pagePrefab;
    public GameObject menuPrefab;
    public Material skyboxPlayer;
    public Material skyboxDownload;
    public Material skyboxHome;
    public Material skyboxBlack;
    public Material GvrUnlitTexture;

    public Sprite tourist;

    public Sprite userLevel_1_2;
    public Sprite userLevel_3_5;
    public Sprite userLevel_6_10;
    public Sprite userLevel_11_15;
    public Sprite userLevel_16_20;
    public Sprite userLevel_21_25;
    public Sprite userLevel_26_30;
    public Sprite userLevel_31_35;
    public Sprite userLevel_36_40;
    public Sprite userLevel_41_45;
    public Sprite userLevel_46_50;

    public Sprite anchorLevel_1_10;
    public Sprite anchorLevel_11_20;
    public Sprite anchorLevel_21_30;
    public Sprite anchorLevel_31_40;
    public Sprite anchorLevel_41_50;

    private void OnDestroy()
    {
        // Resets _Exposure to 1 on the home and player skyboxes, skipping unassigned slots.
        // Because these are shared material assets, a runtime change would otherwise persist, and
        // in the Editor it would stay even after play stops.
        if (skyboxHome!= null)
        {
            skyboxHome.SetFloat("_Exposure", 1);
        }
        if (skyboxPlayer!=null)
        {
            skyboxPlayer.SetFloat("_Exposure", 1);
        }
    }
}
