// Stand-in for the Unity engine (UGUI): UnityEngine.UI.FontData, the font settings of a Text.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public partial class FontData
    {
        public Font font { get; set; }

        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }

        public TextAnchor alignment { get; set; }

        public bool richText { get; set; }

        public HorizontalWrapMode horizontalOverflow { get; set; }

        public VerticalWrapMode verticalOverflow { get; set; }

        public float lineSpacing { get; set; }

        /// <summary>A new instance each time: size 14, upper left, wrapping, rich text, line spacing 1.</summary>
        public static FontData defaultFontData
        {
            get
            {
                return new FontData
                {
                    fontSize = 14,
                    lineSpacing = 1f,
                    fontStyle = FontStyle.Normal,
                    alignment = TextAnchor.UpperLeft,
                    horizontalOverflow = HorizontalWrapMode.Wrap,
                    verticalOverflow = VerticalWrapMode.Truncate,
                    richText = true
                };
            }
        }
    }
}
