/*
 * Fills one gift notice entry with the sender, the gift and their images, and resets the entry for
 * reuse. Name and gift text are wrapped in colour tags, and their layout is rebuilt immediately so
 * the size is right within the same frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LCGiftNoticeItem : MonoBehaviour
{
    public Text giftName;
    public Text userName;
    [SerializeField]
    private RawImage giftImg;
    [SerializeField]
    private RawImage userHeadImg;
    [SerializeField]
    private Texture2D defaultGiftImg;
    public Text multiHit;
    public RectTransform tweenBG;
    public string UserName
    {
        set
        {
            string nameStr = string.Empty;
            // Names longer than 25 characters are cut to the first 25 plus "...", so a
            // 30-character name shows as 28 characters.
            if (value.Length > 25)
            {
                nameStr = value.Substring(0, 25) + "...";
            }
            else
            {
                nameStr = value;
            }
            userName.text = "<color=#ffffff>" + nameStr + "</color>";
            LayoutRebuilder.ForceRebuildLayoutImmediate(userName.GetComponent<RectTransform>());
        }
    }

    public string GiftName
    {
        set
        {
            giftName.text = "<color=#ff64ad>" + value + "</color>";
            LayoutRebuilder.ForceRebuildLayoutImmediate(giftName.GetComponent<RectTransform>());
        }
    }
    public int GiftId { get; set; }
    private void giftImgLoadFail(object obj)
    {
        giftImg.texture = defaultGiftImg;
    }
    /// <summary>
    /// Loads by GiftId, so GiftId should be set first; on failure the callback restores the default
    /// texture.
    /// </summary>
    public string GiftImg
    {
        set
        {
            SingletonManager<NetworkManager>.Instance.LoadImgOrCache(giftImg, GiftId, value, null, giftImgLoadFail);
        }
    }
    public string UserHeadImg
    {
        set
        {
            SingletonManager<NetworkManager>.Instance.LoadImg(userHeadImg, value, null);
        }
    }

    public int Combo { get; set; }

    /// <summary>
    /// 重设item
    /// </summary>
    public void ResetItem()
    {
        // Moves the background back to x 200 and blanks the combo text, gift name and image before
        // the entry is reused.
        tweenBG.anchoredPosition = new Vector2(200f, 0);
        giftImg.texture = defaultGiftImg;
        multiHit.text = string.Empty;
        GiftName = string.Empty;
        GiftImg = null;
    }
}
