using UnityEngine;

namespace solvodex
{
    /// <summary>
    /// The cylinder a canvas is bent onto, read by the tessellators below it and by the raycaster
    /// beside it: Radius in canvas units, and Slice strips across the canvas width, e.g. an
    /// 800-wide canvas with Slice 20 is cut into strips 40 wide.
    /// </summary>
    [AddComponentMenu("SolvodexUI/Curve")]
    [DisallowMultipleComponent]
    public class SolvodexUICurve : MonoBehaviour
    {
        public float Radius = 1000.0f;

        public int Slice = 20;

        /// <summary>
        /// When set, the mesh is left flat and the materials' shaders do the bending.
        /// </summary>
        public bool HWTessellation = false;

        public Material TextMaterial;

        public Material ImageMaterial;
    }
}
