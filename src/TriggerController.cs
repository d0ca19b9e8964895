using System;
using Libs.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gaze click: while the gaze rests on the object, loadImg fills (radial, from the top) at
/// fillSpeed per second and listener is called when it is full. Leaving before that empties and
/// hides it without calling. With isImmediateTrigger the listener is called on the frame after the
/// gaze enters, without filling; a touch that ends while gazing also calls it at once.
/// Nothing fires while isenable is false.
/// </summary>
public class TriggerController : MonoBehaviour
{
    #region 数据

    /// <summary>
    /// The fill ring; without one of its own, the shared ring of VeltaTiaResourceManager is used.
    /// </summary>
    public Image loadImg;

    public bool isImmediateTrigger = false;

    /// <summary>
    /// Fill per second: 1 calls the listener after one second of gaze, 2 after half a second.
    /// </summary>
    public float fillSpeed = 1f;

    [HideInInspector]
    public bool isenable = true;

    /// <summary>
    /// True from gaze enter until the listener is called or the gaze leaves.
    /// </summary>
    [HideInInspector]
    public bool enter = false;

    /// <summary>
    /// Called once per completed gaze click.
    /// </summary>
    public Action listener;

    #endregion

    public virtual void Start()
    {
        if (!isImmediateTrigger && loadImg != null)
        {
            PrepareLoadImg();
            loadImg.gameObject.SetActive(false);
        }

        if (loadImg == null)
        {
            GameObject sharedLoadImg = SingletonManager<VeltaTiaResourceManager>.Instance.loadImg;
            if (sharedLoadImg != null)
            {
                loadImg = sharedLoadImg.GetComponent<Image>();
            }
        }

        EventTriggerListener.Get(gameObject).onEnter += __onGazeEnter;
        EventTriggerListener.Get(gameObject).onExit += __onGazeExit;
    }

    public virtual void Update()
    {
        if (!enter || !isenable)
        {
            return;
        }

        if (isImmediateTrigger)
        {
            enter = false;
            Fire();
            return;
        }

        if (loadImg == null)
        {
            return;
        }

        // A touch that ends while gazing selects at once, without waiting for the fill.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            enter = false;
            loadImg.gameObject.SetActive(false);
            Fire();
            return;
        }

        loadImg.fillAmount += fillSpeed * Time.deltaTime;
        if (loadImg.fillAmount >= 1)
        {
            enter = false;
            // Firing only while loadImg is shown keeps the listener to once per fill.
            if (loadImg.gameObject.activeSelf)
            {
                loadImg.gameObject.SetActive(false);
                Fire();
            }
        }
    }

    #region 凝视

    protected void __onGazeEnter(GameObject go)
    {
        enter = true;
        if (!isImmediateTrigger && loadImg != null)
        {
            PrepareLoadImg();
            loadImg.gameObject.SetActive(true);
        }
    }

    protected void __onGazeExit(GameObject go)
    {
        if (!enter)
        {
            return;
        }
        enter = false;
        if (!isImmediateTrigger && loadImg != null)
        {
            loadImg.fillAmount = 0;
            loadImg.gameObject.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// A trigger switched off under the gaze gets no exit event, so its fill is dropped here.
    /// </summary>
    private void OnDisable()
    {
        __onGazeExit(gameObject);
    }

    private void PrepareLoadImg()
    {
        loadImg.type = Image.Type.Filled;
        loadImg.fillMethod = Image.FillMethod.Radial360;
        loadImg.fillOrigin = (int)Image.Origin360.Top;
        loadImg.fillAmount = 0;
        loadImg.raycastTarget = false;
    }

    private void Fire()
    {
        if (listener != null)
        {
            listener();
        }
    }
}
