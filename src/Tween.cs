using System;
using System.Collections;
using System.Collections.Generic;
using UGUIExt;
using UnityEngine;

/// <summary>
/// Moves a UI object to a position over a duration (linear, game time), the position-side sibling
/// of ColorTween.DOFade. The steps run as a coroutine on TweenManager, so they go on while the
/// moved object is inactive. A new move of the same object takes over from the running one, whose
/// callback is then never called; the callback of a move that ends is called with the object.
/// A duration of 0 or less sets the end position at once.
/// </summary>
public static class Tween
{
    /// <summary>
    /// The id of the move each object is running; a step whose id is no longer there stops.
    /// </summary>
    private static Dictionary<GameObject, int> runningIds = new Dictionary<GameObject, int>();

    private static int lastId;

    #region 公开方法

    /// <summary>
    /// Moves transform.localPosition to the given value.
    /// </summary>
    public static void RectTransformLocalMoveTO(GameObject go, Vector3 endValue, float duration, Action<GameObject> callback = null)
    {
        Transform target = go.transform;
        Vector3 startValue = target.localPosition;
        Move(go, duration, t =>
        {
            target.localPosition = Vector3.Lerp(startValue, endValue, t);
        }, callback);
    }

    /// <summary>
    /// Moves RectTransform.anchoredPosition3D to the given value.
    /// </summary>
    public static void AnchoredPosition3DMoveTO(GameObject go, Vector3 endValue, float duration, Action<GameObject> callback = null)
    {
        RectTransform target = go.GetComponent<RectTransform>();
        Vector3 startValue = target.anchoredPosition3D;
        Move(go, duration, t =>
        {
            target.anchoredPosition3D = Vector3.Lerp(startValue, endValue, t);
        }, callback);
    }

    /// <summary>
    /// Moves only localPosition.z; x and y are read again on every step.
    /// </summary>
    public static void RectTransformLocalMoveZ(GameObject go, float endValue, float duration, Action<GameObject> callback = null)
    {
        Transform target = go.transform;
        float startValue = target.localPosition.z;
        Move(go, duration, t =>
        {
            Vector3 position = target.localPosition;
            position.z = Mathf.Lerp(startValue, endValue, t);
            target.localPosition = position;
        }, callback);
    }

    #endregion

    #region 私有方法

    private static void Move(GameObject go, float duration, Action<float> step, Action<GameObject> callback)
    {
        int id = ++lastId;
        runningIds[go] = id;

        if (duration <= 0f)
        {
            step(1f);
            runningIds.Remove(go);
            if (callback != null)
            {
                callback(go);
            }
            return;
        }

        TweenManager.Instance.StartCoroutine(MoveCoroutine(go, id, duration, step, callback));
    }

    private static IEnumerator MoveCoroutine(GameObject go, int id, float duration, Action<float> step, Action<GameObject> callback)
    {
        float elapsed = 0f;
        while (true)
        {
            yield return null;

            int currentId;
            if (!runningIds.TryGetValue(go, out currentId) || currentId != id)
            {
                yield break;
            }
            if (go == null)
            {
                runningIds.Remove(go);
                yield break;
            }

            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / duration);
            step(t);
            if (t >= 1f)
            {
                break;
            }
        }

        runningIds.Remove(go);
        if (callback != null)
        {
            callback(go);
        }
    }

    #endregion
}
