/*
 * Shows an anchor's chat line. Setting Comment builds the text with a coloured anchor tag and the
 * nickname, measures it, caps its width, and then animates the item's layout element to the
 * measured size plus padding. ResetItem clears the row by running the same setters with empty
 * values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

    public class LCAnchorChatItem : LCChatItem
    {
     public override int UserLevel
        {
            set
            {
             
            }
        }
        public override string Comment
        {
            set
            {
                // Both axes fit preferred size first, so the forced rebuild below measures the
                // text's natural unwrapped width.
                this.comment.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                this.comment.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                this.comment.text = "<color=#ff2951>【主播】\u2009" + this.NickName + ":" + value + "</color>";
                LayoutRebuilder.ForceRebuildLayoutImmediate(this.comment.GetComponent<RectTransform>());
                // Text wider than 380 wraps: the width is fixed at 380, horizontal fitting is
                // released and the height is recomputed from the wrapped lines.
                if (this.comment.GetComponent<RectTransform>().sizeDelta.x > 380f)
                {
                    this.comment.GetComponent<RectTransform>().sizeDelta = new Vector2(380f, 0);
                    this.comment.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    this.comment.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(this.comment.GetComponent<RectTransform>());
                }
                // Adds 20 of horizontal and 24 of vertical padding. For example, text of 300x40
                // gives 320x64, which is tweened in over 0.3 seconds.
                Vector2 size = new Vector2(this.comment.GetComponent<RectTransform>().sizeDelta.x + 20f, this.comment.GetComponent<RectTransform>().sizeDelta.y + 24f);
                ShortcutExtensions46.DOPreferredSize(this.GetComponent<LayoutElement>(), size, 0.3f, false);
            }
        }

        public override void ResetItem()
        {
            UserLevel = 0;
            Comment = string.Empty;
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.comment.GetComponent<RectTransform>());
        }
    }
