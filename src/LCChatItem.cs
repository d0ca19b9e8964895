using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chat line of a live room: the user's level badge, and "name:comment" in a bubble that fits
/// the text (one line up to 380 wide, wrapping below that) and grows to its size over 0.3 s.
/// Set NickName before Comment, since the comment text is built with it.
/// </summary>
public class LCChatItem : MonoBehaviour
{
    public Text comment;
    public Text userLevel;
    public Image userLevelImg;

    public string NickName { get; set; }

    /// <summary>
    /// Shows the level and its badge; -1 is a tourist and has no number.
    /// </summary>
    public virtual int UserLevel
    {
        set
        {
            if (userLevel != null)
            {
                userLevel.text = value == -1 ? string.Empty : "<color=#ffffff>" + value.ToString() + "</color>";
            }
            if (userLevelImg != null)
            {
                userLevelImg.overrideSprite = LevelSprite(value);
            }
        }
    }

    public virtual string Comment
    {
        set
        {
            SetCommentText("<color=#a3a3a3>" + NickName + ":</color><color=#ffffff>" + value + "</color>");
        }
    }

    public virtual void ResetItem()
    {
        NickName = string.Empty;
        UserLevel = 0;
        Comment = string.Empty;
    }

    /// <summary>
    /// Sets the bubble text and fits the bubble to it: measured on one line first, pinned to 380
    /// wide and wrapped when wider, then padded 20 across and 24 down.
    /// </summary>
    protected void SetCommentText(string text)
    {
        RectTransform commentRect = comment.GetComponent<RectTransform>();
        ContentSizeFitter fitter = comment.GetComponent<ContentSizeFitter>();
        if (fitter != null)
        {
            fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
        comment.text = text;
        LayoutRebuilder.ForceRebuildLayoutImmediate(commentRect);
        if (commentRect.sizeDelta.x > 380f)
        {
            commentRect.sizeDelta = new Vector2(380f, 0);
            if (fitter != null)
            {
                fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(commentRect);
        }

        LayoutElement layoutElement = GetComponent<LayoutElement>();
        if (layoutElement != null)
        {
            Vector2 size = new Vector2(commentRect.sizeDelta.x + 20f, commentRect.sizeDelta.y + 24f);
            ShortcutExtensions46.DOPreferredSize(layoutElement, size, 0.3f, false);
        }
    }

    /// <summary>
    /// The badge of a level: tourist for -1, then one badge per band (1-2, 3-5, 6-10, then every
    /// five up to 46-50, which also serves levels above 50).
    /// </summary>
    protected static Sprite LevelSprite(int level)
    {
        VeltaTiaResourceManager resources = SingletonManager<VeltaTiaResourceManager>.Instance;
        if (level == -1)
        {
            return resources.tourist;
        }
        if (level <= 2)
        {
            return resources.userLevel_1_2;
        }
        if (level <= 5)
        {
            return resources.userLevel_3_5;
        }
        if (level <= 10)
        {
            return resources.userLevel_6_10;
        }
        if (level <= 15)
        {
            return resources.userLevel_11_15;
        }
        if (level <= 20)
        {
            return resources.userLevel_16_20;
        }
        if (level <= 25)
        {
            return resources.userLevel_21_25;
        }
        if (level <= 30)
        {
            return resources.userLevel_26_30;
        }
        if (level <= 35)
        {
            return resources.userLevel_31_35;
        }
        if (level <= 40)
        {
            return resources.userLevel_36_40;
        }
        if (level <= 45)
        {
            return resources.userLevel_41_45;
        }
        return resources.userLevel_46_50;
    }
}
