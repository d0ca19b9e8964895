// Stand-in for the Unity engine: Physics and Physics2D ray queries (there are no colliders: every query hits nothing).
namespace UnityEngine
{
    public partial struct RaycastHit
    {
        public float distance { get; set; }
    }

    public partial struct RaycastHit2D
    {
        public float fraction { get; set; }
    }

    public partial class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
    }

    public partial class Physics2D
    {
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask) => new RaycastHit2D[0];
    }
}
