// Stand-in for the Unity engine (UGUI): UnityEngine.EventSystems input modules (BaseInputModule, PointerInputModule, StandaloneInputModule).
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The game only holds and toggles input modules; pointer events are delivered through
    /// ExecuteEvents by whoever drives the input, so Process does nothing here.
    /// </summary>
    public abstract partial class BaseInputModule : UIBehaviour
    {
        public virtual void Process()
        {
        }
    }

    public abstract partial class PointerInputModule : BaseInputModule
    {
    }

    public partial class StandaloneInputModule : PointerInputModule
    {
    }
}
