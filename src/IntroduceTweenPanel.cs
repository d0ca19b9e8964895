/*
 * Animates a panel between a single focused pose and one shared resting pose, using ColorTween for
 * the fade and Tween for a 0.3-second anchoredPosition3D move. Focus places it at (-208, 0, -208)
 * with alpha 1. Lost focus, appear and disappear all send it to (-328, 0, 0) at alpha 0, so the
 * panel is visible only while focused. Leaving focus therefore slides it 120 along x and 208 along
 * z while it fades out. The Immediate variants assign anchoredPosition3D on the RectTransform
 * directly with zero-duration fades.
 */
using UnityEngine;
using System;

public class IntroduceTweenPanel : BaseTweenPanel
{
    public override void GetFocus(Action<GameObject> callback = null)
    {
        //get focus
        ColorTween.DOFade(gameObject, 1.0f, 0.3f);
        Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-208, 0, -208), 0.3f);
        if (callback != null)
        {
            // Only this second call, to the same target, carries the callback.
            Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-208, 0, -208), 0.3f, callback);
        }
    }

    public override void LostFocus(Action<GameObject> callback = null)
    {
        //lost focus
        ColorTween.DOFade(gameObject, 0f, 0.3f);
        Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f);
        if (callback != null)
        {
            Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f, callback);
        }
    }

    public override void Appear(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 0f, 0.3f);
        Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f);
        if (callback != null)
        {
            Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f, callback);
        }
    }

    public override void Disappear(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0f, 0.3f);
        Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f);
        if (callback != null)
        {
            Tween.AnchoredPosition3DMoveTO(gameObject, new Vector3(-328, 0, 0), 0.3f, callback);
        }
    }

    public override void AppearImmediate(Action<GameObject> callback = null)
    {
        ColorTween.DOFade(gameObject, 0f, 0f);
        // The object must have a RectTransform, since its anchoredPosition3D is written directly.
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-328, 0, 0);
    }

    public override void DisappearImmediate(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0f, 0f);
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-328, 0, 0);
    }
    public override void GetFocusImmediate(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 1.0f, 0f);
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-208, 0, -208);
    }

    public override void LostFocusImmediate(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0f, 0f);
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-328, 0, 0);
    }
}
