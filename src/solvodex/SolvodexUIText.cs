/*
 * Slate that renders a single text layer and exposes its text, font size and colour as properties
 * whose setters mark the content dirty.
 */
using UnityEngine;

namespace solvodex
{
    [AddComponentMenu("SolvodexUI/Text")]
    public class SolvodexUIText : SolvodexUISlate
    {
        [SerializeField]
        TextLayer _text = new TextLayer();

        /// <summary>
        /// Edits made through the returned layer don't mark the content dirty.
        /// </summary>
        public TextLayer GetTextLayer
        {
            get
            {
                return _text;
            }
        }

        public string TextString
        {
            get
            {
                return _text.Text;
            }

            set
            {
                // Only a changed string marks the content dirty, whereas Fontsize and TextColor
                // mark it on every set.
                if (_text.Text != value)
                {
                    _text.Text = value;
                    MarkContentDirty();
                }
            }
        }

        public int Fontsize
        {
            get
            {
                return _text.FontSize;
            }

            set
            {
                _text.FontSize = value;
                MarkContentDirty();
            }
        }

        public Color TextColor
        {
            get
            {
                return _text.FontColor;
            }

            set
            {
                _text.FontColor = value;
                MarkContentDirty();
            }
        }

        protected override void Start()
        {
            base.Start();

            // Drops any layers added earlier, so _text is the only layer rendered.
            RemoveAllLayers();
            AddLayer(_text);

            MarkContentDirty();
        }
    }
}
