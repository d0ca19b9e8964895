// Stand-in for the Unity engine (UGUI): UnityEngine.EventSystems.UIBehaviour, the base of every UI component.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The engine sends these messages by name; subclasses override them (or hide them and call
    /// base). OnRectTransformDimensionsChange and OnTransformParentChanged are only called when
    /// something calls them.
    /// </summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        protected virtual void OnTransformParentChanged()
        {
        }
    }
}
