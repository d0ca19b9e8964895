/*
 * Positions and styles one on-screen barrage (bullet comment) item every frame. The Content setter
 * fills the text and sizes the background to fit it. UserId turns on a highlight when the sender
 * is the logged-in user, and BarragePosition stores a point local to the video panel's render
 * object. Update looks up the hand and video panels, projects that point through the main camera
 * into hand-canvas coordinates, and hides the item when the point is behind the camera. It also
 * rolls the item against the head's roll unless the head points near straight up or down.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹幕Item类
/// </summary>
public class BarrageItem : MonoBehaviour
{
    [SerializeField]
    Text content;
    [SerializeField]   
    Image currentUserBG;
    [SerializeField]   
    RectTransform contentRectTransform;
    [SerializeField]
    RectTransform barrageRectTransform;
    [SerializeField]
    public CanvasGroup isLessThanZero;
    [SerializeField]
    public CanvasGroup animatorCanvasGroup;
    
    //手盘本身组件
    HandPanel handPanel;
    //视频播放器组件
    VideoPanel videoPanel;
    
    /// <summary>
    /// 弹出位置
    /// </summary>
    Vector3 barragePosition = Vector3.zero;

     public string Content
    {
        set
        {
            content.text = value;
            // Forces a layout pass so the text rect's width matches the new text before it is read
            // on the next line.
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRectTransform);
            // Background width is the text width plus 40, and its height is kept; for example,
            // 200-wide text gives a 240-wide background.
            barrageRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x + 40, barrageRectTransform.sizeDelta.y);
        }
    }
    
    /// <summary>
    /// 发弹幕的用户ID，当前用户的弹幕显示背景
    /// </summary>
    public string UserId
    {
        set
        {
            // The highlight shows only when both ids are non-empty and equal, so the empty id the
            // pool passes always hides it.
            if(string.IsNullOrEmpty(value) || string.IsNullOrEmpty(UserGlobal.USER_USERID))
                currentUserBG.EMSetEnable(false);
            else if (value == UserGlobal.USER_USERID)
                currentUserBG.EMSetEnable(true);
            else
            {
                currentUserBG.EMSetEnable(false);
            }
            return;
        }
    }
    
    /// <summary>
    /// 弹幕出现位置
    /// </summary>
    public Vector3 BarragePosition
    {
        set
        {
            barragePosition = value;
        }
    }
    
    void Update()
    {
        //获取组件
        if(handPanel == null)
        {
            handPanel = SingletonManager<PanelManager>.Instance.GetPanel<HandPanel>(PanelType.HandPanel);
        }
        if(videoPanel == null)
        {
            videoPanel = SingletonManager<PanelManager>.Instance.GetPanel<VideoPanel>(PanelType.VideoPanel);
        }

        // A real zero position is therefore also placed one unit below the render object's origin.
        if(barragePosition == Vector3.zero)
            barragePosition = Vector3.down;
        
        //转换弹幕的世界坐标为摄像机的屏幕坐标
        Vector3 worldPosition = videoPanel.centerOverRender.transform.TransformPoint(barragePosition);
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
        
        //当屏幕坐标 z<0 弹幕透明度为0 隐藏弹幕
        if (screenPosition.z < 0)
        {
            isLessThanZero.alpha = 0;
        }
        else
        {
            isLessThanZero.alpha = 1;
        }
        
        //将屏幕坐标转换到弹幕坐标，实现弹幕位置跟随视线
        barrageRectTransform.anchoredPosition = new Vector3(screenPosition.x / handPanel.handCanvas.localScale.x, screenPosition.y / handPanel.handCanvas.localScale.x, screenPosition.z);
        
        //锁定弹幕方向，弹幕方向不会跟随头显转动
        if( Vector3.Angle(handPanel.head.forward, Vector3.up) < 25  ||  Vector3.Angle(handPanel.head.forward, Vector3.down) < 25)
        {
            barrageRectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            barrageRectTransform.rotation = Quaternion.Euler(new Vector3(0, 0, -handPanel.head.localRotation.eulerAngles.z));
        };
    }
}
