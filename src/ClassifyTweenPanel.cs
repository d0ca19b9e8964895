/*
 * Drives a UI panel between four poses by fading every Graphic under it with ColorTween and moving
 * it with Tween over 0.3 seconds. Focus puts it at local (-595.2, 0, -69.3) with alpha 1; lost
 * focus and appear share (-635.2, 0, 0) at alpha 0.5; disappear sends it to (-675.2, 0, 69.3) at
 * alpha 0. Each step between neighbouring poses is 40 along x and 69.3 along z, so the panel
 * slides along one line as it recedes. The Immediate variants reach the same end poses with
 * zero-duration fades and a direct localPosition assignment.
 */
using UnityEngine;
using System;

public class ClassifyTweenPanel : BaseTweenPanel
{
    public override void GetFocus(Action<GameObject> callback = null)
    {
        //get focus
        ColorTween.DOFade(gameObject, 1.0f, 0.3f);
        Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-595.2f, 0, -69.3f), 0.3f);
        // Only this second call, to the same target and duration, receives the callback.
        if (callback != null)
        {
            Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-595.2f, 0, -69.3f), 0.3f, callback);
        }

    }

    public override void LostFocus(Action<GameObject> callback = null)
    {
        //lost focus
        ColorTween.DOFade(gameObject, 0.5f, 0.3f);
        Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-635.2f, 0, 0), 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-635.2f, 0, 0), 0.3f, callback);
        }
    }

    public override void Appear(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 0.5f, 0.3f);
        Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-635.2f, 0, 0), 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-635.2f, 0, 0), 0.3f, callback);
        }
    }

    public override void Disappear(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0f, 0.3f);
        Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-675.2f, 0, 69.3f), 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveTO(gameObject, new Vector3(-675.2f, 0, 69.3f), 0.3f, callback);
        }
    }

    public override void GetFocusImmediate(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 1.0f, 0f);
        // The position is written straight to transform.localPosition, so it must stay in step
        // with the coordinates that the animated GetFocus targets.
        transform.localPosition = new Vector3(-595.2f, 0, -69.3f);
    }

    public override void LostFocusImmediate(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0.5f, 0f);
        transform.localPosition = new Vector3(-635.2f, 0, 0);
    }
    public override void AppearImmediate(Action<GameObject> callback = null)
    {
        ColorTween.DOFade(gameObject, 0.5f, 0f);
        transform.localPosition = new Vector3(-635.2f, 0, 0);
    }

    public override void DisappearImmediate(Action<GameObject> callback = null)
    {
        ColorTween.DOFade(gameObject, 0f, 0f);
        transform.localPosition = new Vector3(-675.2f, 0, 69.3f);
    }
}
