using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// 挂在左下角图标，实现控制左下角图标移动功能
/// </summary>
public class MyDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{
    //左下角图标是否正在拖拽
    [HideInInspector]
    public bool isDragInputField = false;
    //父画布大小
    public RectTransform canvas;
    //拖拽的图片
    public RectTransform imgRect;
    //点击触发事件
    public Action onTap;
    //偏移量
    Vector2 offset = Vector2.zero;
    //是否移动了
    Vector2 mouseDown;
    /// <summary>
    /// Press and release positions are compared so a short movement still counts as a tap.
    /// </summary>
    Vector2 mouseUp;

    /// <summary>
    /// 鼠标按下
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {   
        //保存拖动的坐标
        mouseDown = eventData.position;
        
        //1、得到鼠标触发的位置
        Vector2 eventDataPos = mouseDown;
        //2、计算出偏移量
        offset = imgRect.anchoredPosition - (eventDataPos / canvas.localScale.x);

        isDragInputField = true;
    }

    /// <summary>
    /// 鼠标拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        //1、得到鼠标当前位置，设置物体位置
        Vector2 eventDataPos = eventData.position;
        //2、让被拖拽的图片 = eventDataPos+offset
        imgRect.anchoredPosition = offset + (eventDataPos / canvas.localScale.x);
    }
    
    /// <summary>
    /// 弹起鼠标
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        mouseUp = eventData.position;
        // Moves under 30 screen pixels are treated as a tap and fire onTap even after a drag.
        if (Vector2.Distance(mouseDown, mouseUp) < 30)
        {
            //触发点击事件
            if (onTap != null)
                onTap();
        }
        
        offset = Vector2.zero;
        // The drag flag is cleared only on release, not on end of drag.
        isDragInputField = false;
    }

    /// <summary>
    /// 鼠标结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        offset = Vector2.zero;
    }
}
