/*
 * Lifts a selected item along local z, leaving x and y alone. It goes to z -50 with full alpha
 * when focused, z 0 with half alpha after losing focus or appearing, and z 50 with alpha 0 when it
 * disappears. Each animated change runs for 0.3 seconds, with Tween handling the z move and
 * ColorTween fading every Graphic below the object. The Immediate variants write localPosition at
 * once with zero-duration fades.
 */
using UnityEngine;
using System;

public class SelectedTweenPanel : BaseTweenPanel
{
    public override void GetFocus(Action<GameObject> callback = null)
    {
        //get focus
        ColorTween.DOFade(gameObject, 1.0f, 0.3f);
        Tween.RectTransformLocalMoveZ(gameObject, -50f, 0.3f);
        if (callback != null)
        {
            // This repeat of the move above is the only call given the callback.
            Tween.RectTransformLocalMoveZ(gameObject, -50f, 0.3f, callback);
        }
    }

    public override void LostFocus(Action<GameObject> callback = null)
    {
        //lost focus
        ColorTween.DOFade(gameObject, 0.5f, 0.3f);
        Tween.RectTransformLocalMoveZ(gameObject, 0f, 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveZ(gameObject, 0f, 0.3f, callback);
        }
    }

    public override void Appear(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 0.5f, 0.3f);
        Tween.RectTransformLocalMoveZ(gameObject, 0f, 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveZ(gameObject, 0f, 0.3f, callback);
        }
    }

    public override void Disappear(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0f, 0.3f);
        Tween.RectTransformLocalMoveZ(gameObject, 50f, 0.3f);
        if (callback != null)
        {
            Tween.RectTransformLocalMoveZ(gameObject, 50f, 0.3f, callback);
        }
    }

    public override void GetFocusImmediate(Action<GameObject> callback = null)
    {
        //展示
        ColorTween.DOFade(gameObject, 1.0f, 0f);
        // Keeping the current x and y means only depth changes; for example, (5, 0, 0) becomes (5,
        // 0, -50).
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -50f);
    }

    public override void LostFocusImmediate(Action<GameObject> callback = null)
    {
        //消失
        ColorTween.DOFade(gameObject, 0.5f, 0f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }
    public override void AppearImmediate(Action<GameObject> callback = null)
    {
        ColorTween.DOFade(gameObject, 0.5f, 0f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }

    public override void DisappearImmediate(Action<GameObject> callback = null)
    {
        ColorTween.DOFade(gameObject, 0f, 0f);
        // The hidden pose sits 100 away in z from the focused one, at 50 against -50.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 50f);
    }
}
