using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The info bar's seek trigger (VideoInfobarPanel.inputSliderTrigger): a gaze click that, while the
/// gaze is on it, puts the panel's inputSlider at the point the gaze falls across the slider
/// (inputSliderRectTransform) and moves the preview time label (inputTimeRectTransform) there, so
/// the listener seeks to the point looked at.
/// </summary>
public class VideoTriggerController : TriggerController, IPointerEnterHandler
{
    #region 数据

    private VideoInfobarPanel videoInfobarPanel;

    /// <summary>
    /// The gaze pointer's data from its enter: the input module keeps its raycast on the point
    /// the gaze falls on.
    /// </summary>
    private PointerEventData gaze;

    #endregion

    public override void Start()
    {
        base.Start();
        videoInfobarPanel = GetComponentInParent<VideoInfobarPanel>();
    }

    public override void Update()
    {
        if (enter && isenable && gaze != null)
        {
            RectTransform slider = videoInfobarPanel.inputSliderRectTransform;
            Rect rect = slider.rect;
            Vector3 point = slider.InverseTransformPoint(gaze.pointerCurrentRaycast.worldPosition);
            float value = Mathf.Clamp01((point.x - rect.xMin) / rect.width);
            videoInfobarPanel.inputSlider.value = value;

            // The preview time label keeps its height and follows the gaze along the slider.
            Vector3 label = slider.InverseTransformPoint(videoInfobarPanel.inputTimeRectTransform.position);
            label.x = rect.xMin + rect.width * value;
            videoInfobarPanel.inputTimeRectTransform.position = slider.TransformPoint(label);
        }
        base.Update();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        gaze = eventData;
    }
}
