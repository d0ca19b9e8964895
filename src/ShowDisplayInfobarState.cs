/*
 * Shown infobar state. Entry reveals the infobar and its hide button, sizes the title background
 * to the video name and moves the phone info panel under the video panel at full scale. It also
 * enlarges the pano trigger and, for 3D video, disables the 3D trigger's image. Exit reverses
 * these, returning the phone info panel to the main canvas at 0.4 scale. Entry and exit both start
 * InfobarDisplayDelay, which makes the show and hide buttons ignore clicks for one second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShowDisplayInfobarState : BaseDisplayInfobarState
{
    /// <summary>
    /// Cached once and reused by every delay coroutine instead of allocating a new wait each time.
    /// </summary>
    WaitForSeconds waitOneSecond = new WaitForSeconds(1.0f);

    public override void OnStateEnter()
    {
        videoInfobarPanel.hideInfobarBtn.gameObject.EMSetActive(true);
        videoInfobarPanel.InfobarContainer.EMSetActive(true);

        videoInfobarPanel.currentVideoNameText.text = videoInfobarPanel.currentVideo.videoName;
        // Rebuilding the layout right after setting the text makes the text's sizeDelta match the
        // new name before it is read.
        LayoutRebuilder.ForceRebuildLayoutImmediate(videoInfobarPanel.currentVideoNameText.GetComponent<RectTransform>());
        // Background width is the text width plus 20; for example, a name 300 wide gives a 320 by
        // 60 background.
        videoInfobarPanel.currentVideoNameBG.sizeDelta = new Vector2(videoInfobarPanel.currentVideoNameText.GetComponent<RectTransform>().sizeDelta.x + 20, 60);

        phoneInfoPanel.gameObject.EMSetActive(true);
        // Re-parented to the video panel at y 450 and unit scale while the infobar shows; exit
        // moves it back to the main canvas at z 500 and 0.4 scale.
        phoneInfoPanel.transform.SetParent(videoPanel.transform);
        phoneInfoPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 450, 0);
        phoneInfoPanel.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
        phoneInfoPanel.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // The trigger grows to 1500 by 850 while shown; exit shrinks it to 600 by 500.
            videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().sizeDelta = new Vector2(1500, 850);

            if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
            {
                videoInfobarPanel.threeDBtnTrigger.GetComponent<Image>().EMSetEnable(false);
            }

        // Runs on the coroutine manager because this state is a plain class, not a MonoBehaviour.
        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(InfobarDisplayDelay());
    }

    public override void OnStateExit()
    {
        videoInfobarPanel.hideInfobarBtn.gameObject.EMSetActive(false);
        videoInfobarPanel.InfobarContainer.EMSetActive(false);


        phoneInfoPanel.gameObject.EMSetActive(false);
        phoneInfoPanel.transform.SetParent(videoPanel.mainCanvas);
        phoneInfoPanel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 500);
        phoneInfoPanel.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
        phoneInfoPanel.GetComponent<RectTransform>().localScale = new Vector3(0.4f, 0.4f, 0.4f);

            videoInfobarPanel.panoBtnTrigger.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 500);

            // The 3D check runs again on exit, so the trigger image is re-enabled only if the
            // video type is still 3D.
            if (VideoTypeInfobarLayer.Instance.GetState() == VideoTypeInfobarEnum.ThreeD)
            {
                videoInfobarPanel.threeDBtnTrigger.GetComponent<Image>().EMSetEnable(true);
            }

        SingletonManager<LCCoroutineManager>.Instance.StartCoroutine(InfobarDisplayDelay());
    }

    public override void OnStateBreathe()
    {
    }

    public override void SetParam()
    {
        base.SetParam();
    }

    private IEnumerator InfobarDisplayDelay()
    {
        // Raycasts stay off for one second, so the show and hide buttons ignore clicks while the
        // infobar switches.
        videoInfobarPanel.showInfobarBtn.GetComponent<Image>().raycastTarget = false;
        videoInfobarPanel.hideInfobarBtn.GetComponent<Image>().raycastTarget = false;

        yield return waitOneSecond;

        videoInfobarPanel.showInfobarBtn.GetComponent<Image>().raycastTarget = true;
        videoInfobarPanel.hideInfobarBtn.GetComponent<Image>().raycastTarget = true;
    }
}
