/*
 * Extension methods for Unity objects that skip the setter when the current value already matches,
 * plus a coroutine start that checks the object first and an add-or-replace for dictionaries.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ExtentionMethod
{
    /// <summary>
    /// Compares activeSelf, not activeInHierarchy, so a child whose parent is inactive still counts
    /// as active here.
    /// </summary>
    public static void EMSetActive(this GameObject go, bool state)
    {
        if (go.activeSelf == state)
        {
            return;
        }

        go.SetActive(state);
    }

    public static void EMSetEnable(this Behaviour behaviour, bool isEnabled)
    {
        // Only this method checks its target for null. Unity's overloaded == also treats a
        // destroyed Behaviour as null.
        if (behaviour == null)
        {
            return;
        }
        if (behaviour.enabled == isEnabled)
        {
            return;
        }

        behaviour.enabled = isEnabled;
    }

    /// <summary>
    /// Unity's Vector2 == is approximate, so a size that differs only by a tiny amount is skipped.
    /// </summary>
    public static void EMSetSizeDelta(this RectTransform rt, Vector2 sizedelta)
    {
        if (rt.sizeDelta == sizedelta)
        {
            return;
        }

        rt.sizeDelta = sizedelta;
    }

    public static void EMSetCellSize(this GridLayoutGroup glg, Vector2 cellsize)
    {
        if (glg.cellSize == cellsize)
        {
            return;
        }

        glg.cellSize = cellsize;
    }

    public static void EMSetRaycasetTarget(this Image image, bool isRayCast)
    {
        if (image.raycastTarget == isRayCast)
        {
            return;
        }

        image.raycastTarget = isRayCast;
    }

    public static void EMSetInteractable(this Button button, bool isInteractable)
    {
        if (button.interactable == isInteractable)
        {
            return;
        }

        button.interactable = isInteractable;
    }

    public static void EMStartCoroutine(this MonoBehaviour mono, IEnumerator routine)
    {
        // Only activeSelf is checked, so an object whose parent is inactive still passes.
        if (mono.gameObject.activeSelf)
        {
            mono.StartCoroutine(routine);
        } else {
            // The routine is dropped, not kept for later.
            Debug.LogError(mono.gameObject + " 需要 Active!");
        }
    }

    public static void EMSave<T, V>(this Dictionary<T, V> dic, T key, V value)
    {
        // A missing key is added and an existing one is overwritten. A null key still throws in
        // ContainsKey.
        if (dic.ContainsKey(key))
        {
            dic[key] = value;
        }
        else
        {
            dic.Add(key, value);
        }
    }
}
