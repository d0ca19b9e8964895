// Stand-in for the Unity engine (UGUI): UnityEngine.UI.MaskableGraphic (no masks here; the base of Image, RawImage, Text).
namespace UnityEngine.UI
{
    public abstract partial class MaskableGraphic : Graphic
    {
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
