/*
 * Keeps a tilted info panel floating below the viewer and turning with head yaw, until the viewer
 * looks steeply down; then it stops following and its background turns opaque. The recenter button
 * places it straight ahead along world forward. The unlock button brings back the button
 * container, hides itself, sets the landscape panel's UI container shown or hidden and clears that
 * panel's lock. SetDefault returns the buttons to their starting state and shows the landscape UI
 * with input enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Libs.Utils;
using DG.Tweening;

public class LCInfoPanel : BasePanel
{
    /// <summary>
    /// 背景画布
    /// </summary>
    public CanvasGroup bgCanvasGroup;
    /// <summary>
    /// 所有按钮容器
    /// </summary>
    public GameObject infoBtnContainer;
    /// <summary>
    /// 对中按钮
    /// </summary>
    public TriggerController recenterBtn;
    /// <summary>
    /// 触发会浮于顶端（遮挡档板）
    /// </summary>
    public CanvasGroup TriggerImg;
    /// <summary>
    /// 解锁按钮
    /// </summary>
    public TriggerController unlockBtn;
    /// <summary>
    /// 直播开关
    /// </summary>
    public LivecastTrigger unlockTrigger;

    /// <summary>
    /// 头部画布
    /// </summary>
    public Transform headCanvas;
    /// <summary>
    /// 横屏画布
    /// </summary>
    public Transform landscapeCanvas;
    /// <summary>
    /// 是否显示
    /// </summary>
    bool isShow = true;

    /// <summary>
    /// 头部
    /// </summary>
    Vector3 currentVector3 = Vector3.zero;

    /// <summary>
    /// 顶部
    /// </summary>
    Quaternion currentQuaternion = Quaternion.identity;

    /// <summary>
    /// Head pitch in degrees from the horizontal plane, negative when looking down.
    /// </summary>
    float angle;
    /// <summary>
    /// Lerp of the pitch: 0° gives -250, -30° gives -125, and -60° or lower gives 0, since Lerp
    /// clamps its factor.
    /// </summary>
    float y;

    /// <summary>
    /// 是否低头
    /// </summary>
    bool isBow = false;

    /// <summary>
    /// 抬头回调
    /// </summary>
    public Action onHeadRise;
    /// <summary>
    /// 低头回调
    /// </summary>
    public Action onHeadBow;

    /// <summary>
    /// 初始化操作
    /// </summary>
    private void Start()
    {
        //添加对中方法
        recenterBtn.listener += () =>
        {
            SingletonWithoutMono<VeltaTiaEnvironment>.Instance.CurrentDataEnvironment.UmengLiveRecenter();
            SingletonManager<UIManager>.Instance.DoRencenter();

            // Placed 0.9 below and 0.45 ahead of the world origin, tilted 50° about X.
            transform.position = new Vector3(0, -0.9f, 0) + Vector3.forward * 0.45f;
            transform.rotation = Quaternion.Euler(50, 0, 0);
        };
        //添加解锁功能
        unlockBtn.listener += () =>
        {
            // The landscape UI container is shown or hidden by alpha and raycast blocking
            // together, so hidden UI also stops taking input.
            if (isShow)
            {
                SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().alpha = 1;
                SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            else
            {
                SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().alpha = 0;
                SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).SetDefaultInternal();
            infoBtnContainer.gameObject.SetActive(true);
            // The unlock button hides itself and the button container comes back in its place.
            unlockBtn.gameObject.SetActive(false);
            unlockTrigger.EMSetEnable(false);
            SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).isLock = false;
        };
    }


    private void Update()
    {
        Vector3 playerHeadForward = headCanvas.forward;
        Vector3 playerHeadForwardOnPlaneXZ = new Vector3(playerHeadForward.x, 0, playerHeadForward.z);

        // Vector3.Angle is unsigned, so the sign comes from the forward's y; looking 30° down
        // gives -30.
        angle = playerHeadForward.y < 0 ? -Vector3.Angle(playerHeadForward, playerHeadForwardOnPlaneXZ) : Vector3.Angle(playerHeadForward, playerHeadForwardOnPlaneXZ);
        y = Mathf.Lerp(-250f, 0, angle / -60f);

        // Beyond 55° down the panel keeps its last placement and turns fully opaque.
        if (angle < -55)
        {
            bgCanvasGroup.alpha = 1;
        }
        else
        {
            bgCanvasGroup.alpha = 0.6f;

            // Otherwise it follows head yaw: the flattened forward keeps the panel level at 0.45
            // ahead, and only the yaw of headCanvas enters the rotation.
            transform.position = new Vector3(0, -0.9f, 0) + playerHeadForwardOnPlaneXZ.normalized * 0.45f;
            transform.rotation = Quaternion.Euler(50, headCanvas.transform.rotation.eulerAngles.y, 0);
        }
    }

    /// <summary>
    /// 设置默认状态
    /// </summary>
    public override void SetDefault()
    {
        // Restores both buttons and shows the landscape UI with input enabled, without touching
        // the landscape panel's isLock.
        infoBtnContainer.gameObject.SetActive(true);
        recenterBtn.gameObject.SetActive(true);
        unlockBtn.gameObject.SetActive(false);
        unlockTrigger.EMSetEnable(false);
        SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().alpha = 1;
        SingletonManager<PanelManager>.Instance.GetPanel<LCLandscapePanel>(PanelType.LivecastLandscapePanel).LandScapeUIContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
