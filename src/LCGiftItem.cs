/*
 * One gift slot that renders a GiftVO and reacts to hover. PaintData hides the slot through its
 * CanvasGroup when Data is null; otherwise it makes the slot clickable and copies the gift fields
 * into the UI. ResetItem clears Data and hides the slot again. Pointer enter highlights the slot
 * and enlarges the image, while pointer exit and OnDisable undo this.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LCGiftItem : LCBaseButton
{
    [SerializeField]
    private RawImage giftImg;
    [SerializeField]
    private Text giftName;
    [SerializeField]
    private Text giftPrice;
    [SerializeField]
    private Image CheckImg;
    [SerializeField]
    private Texture2D defaultGiftImg;
    public Color rollColor;
    public Color normalColor;
    private int giftId;
    /// <summary>
    /// Shows the default texture at once, then asks the network manager, if one exists, to load or
    /// reuse a cached image keyed by giftId.
    /// </summary>
    string GiftImg
    {
        set
        {
            GetComponent<CanvasGroup>().alpha = 1;
            giftImg.texture = defaultGiftImg;
            if (SingletonManager<NetworkManager>.Instance)
            {
                SingletonManager<NetworkManager>.Instance.LoadImgOrCache(giftImg, giftId, value);
            }
        }
    }
    string GiftName
    {
        set
        {
            giftName.text = value;
        }
    }
    /// <summary>
    /// Type "1" with price "10" reads "10 种子"; any other type reads "10 阳光".
    /// </summary>
    string GiftPrice
    {
        set
        {
            //在此处判断礼物种类，目的在增加光币赠送礼物的方式时无需修改
            if (GiftType == "1")
            {
                giftPrice.text = value + " 种子";
            }
            else
            {
                giftPrice.text = value + " 阳光";
            }
        }
    }
    string GiftType { get; set; }
    int GiftId
    {
        get
        {
            return giftId;
        }
        set
        {
            giftId = value;
        }
    }
    public override void PaintData()
    {
        if (Data == null)
        {
            GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            return;
        }
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // Order matters here: GiftId comes before GiftImg and GiftType before GiftPrice, because
        // those setters read them.
        GiftVO giftVO = (GiftVO)Data;
        GiftId = giftVO.giftId;
        GiftImg = giftVO.giftImg;
        GiftName = giftVO.giftname;
        GiftType = giftVO.giftType;
        GiftPrice = giftVO.giftPrice;
    }

    public override void Reset()
    {
        ResetItem();
        base.Reset();
    }
    public void ResetItem()
    {
        Data = null;
        GetComponent<CanvasGroup>().alpha = 0;
        GiftName = string.Empty;
        GiftPrice = string.Empty;
        CheckImg.enabled = false;
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        CheckImg.enabled = true;
        giftName.color = rollColor;
        giftImg.GetComponent<RectTransform>().localScale = new Vector3(1.3f, 1.3f, 1.3f);
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        CheckImg.enabled = false;
        giftName.color = normalColor;
        giftImg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        base.OnPointerExit(eventData);
    }
    /// <summary>
    /// Restores the normal look so a slot disabled while hovered does not come back highlighted.
    /// </summary>
    public override void OnDisable()
    {
        CheckImg.enabled = false;
        giftName.color = normalColor;
        giftImg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        base.OnDisable();
    }

}
