/*
 * Clickable slate that adds a background sprite layer, then a text label layer, and forwards
 * pointer click, enter and exit to C# events. Setting the sprite or the label text through the
 * properties marks the content dirty so the slate is rendered again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace solvodex
{
    [RequireComponent(typeof(CanvasRenderer))]
    [DisallowMultipleComponent]
    public class SolvodexUISpriteButton : SolvodexUISlate,
    IPointerClickHandler,
    IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        SpriteLayer _buttonBg = new SpriteLayer(null, new Rect(0, 0, 1, 1), Color.white);

        [SerializeField]
        TextLayer _Label = new TextLayer();

        /// <summary>
        /// The sprite for button.
        /// </summary>
        public Sprite buttonBg
        {
            set
            {
                _buttonBg.image = value;
                MarkContentDirty();
            }
            get
            {
                return _buttonBg.image;
            }
        }

        /// <summary>
        /// The setter marks the content dirty even when the new text equals the old.
        /// </summary>
        public string LabelText
        {
            get
            {
                return _Label.Text;
            }

            set
            {
                _Label.Text = value;
                MarkContentDirty();
            }
        }

        /// <summary>
        /// Returns the layer itself, and changes made through it don't mark the content dirty on
        /// their own.
        /// </summary>
        public TextLayer Label
        {
            get
            {
                return _Label;
            }
        }

        public delegate void OnClickDelegate(); 

        public event OnClickDelegate OnClick; // event on click

        public delegate void OnEnterDelegate();
        public event OnEnterDelegate OnEnter;

        public delegate void OnExitDelegate();
        public event OnExitDelegate OnExit;

        protected override void Start()
        {
            base.Start();

            // Layers are added in this order: background first, then label.
            AddLayer(_buttonBg);
            AddLayer(_Label);

            MarkContentDirty();
        }

        /// <summary>
        /// Each pointer handler raises its event only when there is a subscriber.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(OnClick != null)
            {
                OnClick();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnEnter != null)
            {
                OnEnter();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnExit != null)
            {
                OnExit();
            }
        }
    }
}
