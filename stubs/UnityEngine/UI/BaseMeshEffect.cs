// Stand-in for the Unity engine (UGUI): UnityEngine.UI.BaseMeshEffect and IMeshModifier, mesh effects run after a graphic builds its mesh.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    [ExecuteInEditMode]
    public abstract partial class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        /// <summary>Enabling or disabling an effect rebuilds the graphic's mesh.</summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            Graphic target = graphic;
            if (target != null)
            {
                target.SetVerticesDirty();
            }
        }

        protected override void OnDisable()
        {
            Graphic target = graphic;
            if (target != null)
            {
                target.SetVerticesDirty();
            }
            base.OnDisable();
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
