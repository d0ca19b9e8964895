/*
 * Fades a GameObject's UI graphics in two ways at once: DOFade calls CrossFadeAlpha on every
 * Graphic beneath it, and a ColorTween component lerps the "_Alpha" float on the root Graphic's
 * material and then removes itself. DOFade passes the duration and end alpha through the static
 * tweenInfo table, which Awake reads. Start then fixes the speed and start time, and Update
 * advances the lerp each frame until it ends, then deletes both the entry and the component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorTween : MonoBehaviour
{
    #region 数据

    /// <summary>
    /// Holds one entry per GameObject, and a later DOFade overwrites the earlier entry.
    /// </summary>
    private static Dictionary<GameObject, Dictionary<string, object>> tweenInfo = new Dictionary<GameObject, Dictionary<string, object>>();

    public float duration;

    public float startAlpha;       //开始值

    public float endAlpha;         //结束值

    public float distance;         //两点之间的路程长度

    public float moveSpeed;        //移动速度

    public float startTime;        //开始时间

    public float friction;         //摩擦系数

    #endregion

    #region 公开方法

    public static void DOFade(GameObject go, float endValue, float duration)
    {
        Graphic[] tmpGraphics = go.GetComponentsInChildren<Graphic>(true);
        foreach (Graphic graphic in tmpGraphics)
        {
            graphic.CrossFadeAlpha(endValue, duration, true);
        }


        Dictionary<string, object> infos = new Dictionary<string, object>();
        infos["Duration"] = duration;
        infos["EndAlpha"] = endValue;

        ColorTween tween = go.GetComponent<ColorTween>();
        if (go.GetComponent<ColorTween>() == null)
        {
            tweenInfo[go] = infos;
            // Awake runs inside AddComponent on an active object, so the entry must be stored
            // before this call.
            go.AddComponent<ColorTween>();
        }
        else
        {
            // An existing component restarts from its current alpha with the new end value and
            // duration.
            tweenInfo[go] = infos;
            tween.Awake();
            tween.Start();
        }
    }
    #endregion

    void Awake()
    {
        duration = (float)tweenInfo[gameObject]["Duration"];

        // The root object itself, not only a child, must carry a Graphic whose material has an
        // "_Alpha" float.
        startAlpha = GetComponent<Graphic>().material.GetFloat("_Alpha");
        endAlpha = (float)tweenInfo[gameObject]["EndAlpha"];
    }
    void Start()
    {
        distance = Mathf.Abs(startAlpha - endAlpha);
        moveSpeed = distance / duration;
        startTime = Time.time;
    }


    void Update()
    {

        /*摩擦系数，范围是0～1
         根据距离和速度的计算公式s=vt，摩擦系数实际上就是随着时间的增加，距离行至完成的比值*/
        if (distance != 0)
        {
            // For example, with start 0.5, end 1 and duration 0.3, the speed is about 1.67 per
            // second, so after 0.15 s friction is 0.5 and the alpha is 0.75.
            friction = moveSpeed * (Time.time - startTime) / distance;
        }
        else
        {
            friction = 1;
        }
        if (!tweenInfo.ContainsKey(gameObject))
        {
            DestroyImmediate(this);
            return;
        }
        GetComponent<Graphic>().material.SetFloat("_Alpha", Mathf.Lerp(startAlpha, endAlpha, friction));
        // Lerp clamps friction to 1. Once the duration has passed, the component ends.
        if (friction >= 1)
        {
            tweenInfo.Remove(gameObject);
            DestroyImmediate(this);
        }
    }

}
