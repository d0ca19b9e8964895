// Stand-in for the Unity engine (UGUI): UnityEngine.UI.Text, a graphic showing a string, with approximate measuring.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    /// <summary>
    /// There are no font metrics: every character is fontSize wide and a line is
    /// fontSize * lineSpacing high. Rich-text tags take no room when supportRichText is on. The
    /// mesh is one quad per visible character, laid out by those sizes and the alignment.
    /// </summary>
    public partial class Text : MaskableGraphic
    {
        private static readonly Regex s_RichTextTag = new Regex("</?(b|i|color|size|material|quad)(=[^>]*)?( [^>]*)?>");

        // The settings of FontData.defaultFontData, kept as plain fields.
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? string.Empty;
                if (m_Text == newText)
                {
                    return;
                }
                m_Text = newText;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public Font font
        {
            get { return m_Font; }
            set
            {
                if (m_Font == value)
                {
                    return;
                }
                m_Font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set
            {
                if (m_FontSize == value)
                {
                    return;
                }
                m_FontSize = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set
            {
                if (m_Alignment == value)
                {
                    return;
                }
                m_Alignment = value;
                SetVerticesDirty();
            }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set
            {
                // This setter, and those of supportRichText and horizontalOverflow, mark the text
                // dirty even when the value does not change; Unity's setters return early on an
                // equal value.
                m_LineSpacing = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set
            {
                m_RichText = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get { return m_HorizontalOverflow; }
            set
            {
                m_HorizontalOverflow = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        /// <summary>The longest line's width, unwrapped.</summary>
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in SourceLines())
                {
                    longest = Mathf.Max(longest, line.Length);
                }
                return longest * fontSize;
            }
        }

        /// <summary>The height of the lines, wrapped at the current rect width when the text wraps.</summary>
        public virtual float preferredHeight
        {
            get { return LayoutLines(rectTransform.rect.width).Count * LineHeight; }
        }

        private float LineHeight
        {
            get { return fontSize * lineSpacing; }
        }

        /// <summary>The text as displayed, split at line breaks (no lines for an empty text).</summary>
        private string[] SourceLines()
        {
            string shown = supportRichText ? s_RichTextTag.Replace(m_Text, string.Empty) : m_Text;
            if (shown.Length == 0)
            {
                return new string[0];
            }
            return shown.Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>The displayed lines after wrapping at <paramref name="width"/> characters' room.</summary>
        private List<string> LayoutLines(float width)
        {
            List<string> lines = new List<string>();
            int perLine = int.MaxValue;
            if (horizontalOverflow == HorizontalWrapMode.Wrap && width > 0 && fontSize > 0)
            {
                perLine = Mathf.Max(1, Mathf.FloorToInt(width / fontSize + 0.001f));
            }
            foreach (string line in SourceLines())
            {
                if (line.Length <= perLine)
                {
                    lines.Add(line);
                    continue;
                }
                for (int start = 0; start < line.Length; start += perLine)
                {
                    lines.Add(line.Substring(start, Mathf.Min(perLine, line.Length - start)));
                }
            }
            return lines;
        }

        /// <summary>One quad per visible character, placed by the alignment inside the rect.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Unity's Text returns from OnPopulateMesh without touching the mesh when font is
            // null; this stub clears the mesh and draws quads whatever the font.
            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            List<string> lines = LayoutLines(r.width);
            float size = fontSize;
            float lineHeight = LineHeight;
            int anchor = (int)alignment;
            float horizontal = (anchor % 3) * 0.5f;
            float vertical = (anchor / 3) * 0.5f;
            float blockHeight = lines.Count * lineHeight;
            float top = r.yMax - (r.height - blockHeight) * vertical;
            Color32 color32 = color;
            for (int l = 0; l < lines.Count; l++)
            {
                string line = lines[l];
                float left = r.xMin + (r.width - line.Length * size) * horizontal;
                float yMax = top - l * lineHeight;
                float yMin = yMax - size;
                for (int c = 0; c < line.Length; c++)
                {
                    if (char.IsWhiteSpace(line[c]))
                    {
                        continue;
                    }
                    float xMin = left + c * size;
                    float xMax = xMin + size;
                    int first = vh.currentVertCount;
                    vh.AddVert(new Vector3(xMin, yMin), color32, new Vector2(0f, 0f));
                    vh.AddVert(new Vector3(xMin, yMax), color32, new Vector2(0f, 1f));
                    vh.AddVert(new Vector3(xMax, yMax), color32, new Vector2(1f, 1f));
                    vh.AddVert(new Vector3(xMax, yMin), color32, new Vector2(1f, 0f));
                    vh.AddTriangle(first, first + 1, first + 2);
                    vh.AddTriangle(first + 2, first + 3, first);
                }
            }
        }
    }
}
