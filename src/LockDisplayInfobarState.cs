/*
 * Locked display state. Entry hides the pano and 3D recommend triggers, the cursor and the lock
 * ad, sets skybox exposure to 0, lowers both 3D canvases and shows the replay container. Exit
 * reverses each of these changes.
 */
using UnityEngine;

public class LockDisplayInfobarState : BaseDisplayInfobarState
{
    public override void OnStateEnter()
    {
        videoInfobarPanel.panoBtnTrigger.gameObject.EMSetActive(false);
        videoInfobarPanel.isThreeDRecommand.gameObject.EMSetActive(false);

        SingletonManager<UIManager>.Instance.isShowCursor = false;
        // Exposure 0 on the skybox player material darkens it while locked; exit sets it back to
        // 1.
        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxPlayer.SetFloat("_Exposure", 0);

       // Both 3D canvases drop to y -15 while locked and return to y 30 on exit, keeping z at 200.
       videoPanel.threeDCanvasLeft.anchoredPosition3D = new Vector3(0, -15f, 200);
        videoPanel.threeDCanvasRight.anchoredPosition3D = new Vector3(0, -15f, 200);

        videoPanel.IsLockAD.gameObject.EMSetActive(false);

        videoInfobarPanel.lockPlayAgainContainer.SetActive(true);
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.panoBtnTrigger.gameObject.EMSetActive(true);
        videoInfobarPanel.isThreeDRecommand.gameObject.EMSetActive(true);

        SingletonManager<UIManager>.Instance.isShowCursor = true;
        SingletonManager<VeltaTiaResourceManager>.Instance.skyboxPlayer.SetFloat("_Exposure", 1);
         
        videoPanel.threeDCanvasLeft.anchoredPosition3D = new Vector3(0, 30, 200);
        videoPanel.threeDCanvasRight.anchoredPosition3D = new Vector3(0, 30, 200);

        videoPanel.IsLockAD.gameObject.EMSetActive(true);

        videoInfobarPanel.lockPlayAgainContainer.SetActive(false);
    }

    public override void OnStateBreathe()
    {
    }

    public override void SetParam()
    {
        base.SetParam();
    }
}
