/*
 * Serializable set of sprite frames tied to a gift id that defaults to -1.
 */
using UnityEngine;
[System.Serializable]
public class BaseFrameAnimation
{
    public Sprite[] frameSprites;
    public int giftId = -1;
}
