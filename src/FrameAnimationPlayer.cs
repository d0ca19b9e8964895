/*
 * Plays sprite sequences on one Image, looked up by id. Start maps each configured animation's
 * giftId to its frames. PlayFrameAnimation stops any running playback, hides the image and
 * restarts Play, which shows each frame for frameDelay seconds and then hides the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrameAnimationPlayer : MonoBehaviour
{
    public Image animationCanvas;
    public BaseFrameAnimation[] frameAnimations;
    private Dictionary<int, Sprite[]> animationDic = new Dictionary<int, Sprite[]>();
    public float frameDelay = 0.1f;
    int currentAnimationId = -1;
    void Start()
    {
        InitAnimation();
    }

    #region 帧动画播放
    void InitAnimation()
    {
        foreach (BaseFrameAnimation frameAnimation in frameAnimations)
        {
            // Dictionary.Add throws on a repeated giftId, so each configured animation needs a
            // distinct id.
            animationDic.Add(frameAnimation.giftId, frameAnimation.frameSprites);
        }
    }

    public void PlayFrameAnimation(int id)
    {
        // Play is started by name so that StopCoroutine("Play") can stop it, which cuts the
        // current animation off before the restart.
        StopCoroutine("Play");
        animationCanvas.gameObject.EMSetActive(false);
        currentAnimationId = id;
        StartCoroutine("Play");
    }

    IEnumerator Play()
    {
        animationCanvas.gameObject.EMSetActive(true);
        for (int i = 0; i < animationDic[currentAnimationId].Length; i++)
        {
            animationCanvas.sprite = animationDic[currentAnimationId][i];
            yield return new WaitForSeconds(frameDelay);
        }
        animationCanvas.gameObject.EMSetActive(false);
        yield break;
    }
    #endregion

}
