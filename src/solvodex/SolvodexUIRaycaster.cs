using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solvodex {

[DisallowMultipleComponent]
[AddComponentMenu("SolvodexUI/Raycaster")]
[RequireComponent(typeof(Canvas))]
public class SolvodexUIRaycaster : GraphicRaycaster {

    private struct CylinderPatch {

        public Vector3 center;
        public Vector3 dir;
        public float radius;
        public Rect rect;

    }

    private struct GraphicHit {
        public Graphic graph;
        public Vector3 worldPos;
    }

    private Canvas _canvas;
    private ComRef<SolvodexUICurve> _curve;

    public float Distance = 2000.0f;

    public bool DrawDebugRay = false;

    public GameObject RayEmitter;

    private Canvas canvas {
        get {
            if (_canvas == null) {
                _canvas = this.GetComponent<Canvas>();
            }
            return _canvas;
        }
    }

    public override Camera eventCamera {
        get {
            return canvas.worldCamera;
        }
    }

    protected override void Start() {
        base.Start();
        // The curve component is resolved through a lambda rather than fetched here, and its
        // radius is read through Ref wherever curved tests run.
        _curve = new ComRef<SolvodexUICurve>(() => this.GetComponent<SolvodexUICurve>());
    }

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) {

        // If emitter is invalid, stop any ray operations
        if (!this.enabled || RayEmitter == null)
            return;

        // Setup the initial ray
        var ray = new Ray(RayEmitter.transform.position, RayEmitter.transform.forward);

        // If this raycaster was configured for hitting blocking objects, set the hit distance to the closest item we hit.
        var hitDistance = float.MaxValue;
        // Without blocking objects, hitDistance stays at float.MaxValue and only the graphic rects
        // limit hits. Distance is used only for these blocking casts.
        if (this.blockingObjects != BlockingObjects.None) {

            // Use the distance configured
            var dist = Distance;

            if (this.blockingObjects == BlockingObjects.ThreeD || this.blockingObjects == BlockingObjects.All) {

                var hits3D = Physics.RaycastAll(ray, dist, m_BlockingMask);
                // The nearest returned hit is used as the blocking distance.
                for (var h = 0; h < hits3D.Length; h++) {
                    if (hits3D[h].distance < hitDistance) {
                        hitDistance = hits3D[h].distance;
                    }
                }
            }

            if (this.blockingObjects == BlockingObjects.TwoD || this.blockingObjects == BlockingObjects.All) {

                var hits2D = Physics2D.GetRayIntersectionAll(ray, dist, m_BlockingMask);
                // Fraction is the share of the cast length, so multiplying by dist turns it into a
                // distance along the ray.
                if (hits2D.Length > 0 && hits2D[0].fraction * dist < hitDistance) {
                    hitDistance = hits2D[0].fraction * dist;
                }
            }
        }

        // Take hit tests for each graphics in the canvas
        var hits = new List<GraphicHit>();

        var graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
        for (var i = 0; i < graphics.Count; i++) {

            GraphicHit hit;
            hit.graph = null;
            hit.worldPos = Vector3.zero;

            var graphic = graphics[i];

            // Invalid graphic object
            if (null == graphic || graphic.depth == -1 || !graphic.enabled || !graphic.raycastTarget)
                continue;

            // Take a hit with each graphic
            var tessellator = graphic.GetComponent<SolvodexUICurveTessellator>();
            // Graphics with no tessellator, or with one that reports invalid, are treated as flat.
            if (tessellator == null || !tessellator.IsValid) {

                if (!RayGraphicIntersectFlat(ray, graphic, hitDistance, ref hit))
                    continue;
            } else {

                if (!RayGraphicIntersectCurved(ray, graphic, hitDistance, ref hit))
                    continue;
            }

            // Add this graphic to collection
            hits.Add(hit);
        }

        // Sort the hit graphic by their 'depth' value
        hits.Sort((GraphicHit g1, GraphicHit g2) => {
            // Sorts by descending depth, so the front-most graphic comes first and hits[0] is the
            // topmost.
            return g2.graph.depth.CompareTo(g1.graph.depth);
        });

        // Ignore if none of them hit
        if (hits.Count == 0) {
            return;
        }

        // Render the ray to emitter if configured
        if (DrawDebugRay) {
            // The line is drawn only to the front-most hit.
            Debug.DrawLine(ray.origin, hits[0].worldPos, Color.green);
        }

        // Now we got every graphics intersected, setup the hit results
        for (var i = 0; i < hits.Count; i++) {

            // Index counts results already in the shared list, so it stays unique across
            // raycasters that append to the same list.
            var result = new RaycastResult {
                gameObject = hits[i].graph.gameObject,
                module = this,
                distance = (hits[i].worldPos - ray.origin).magnitude,
                index = resultAppendList.Count,
                depth = hits[i].graph.depth,
                worldPosition = hits[i].worldPos,
                sortingLayer = canvas.sortingLayerID,
                sortingOrder = canvas.sortingOrder
            };

            resultAppendList.Add(result);
        }
    }

    bool RayGraphicIntersectFlat(Ray ray, Graphic graphic, float dist, ref GraphicHit hit) {

        hit.graph = null;

        // Transform the ray into canvas local space
        var local = ray;
        var m = graphic.transform.worldToLocalMatrix;
        local.origin = m.MultiplyPoint(ray.origin);
        local.direction = m.MultiplyVector(ray.direction);
        // With the direction normalised, t is measured in local units of the graphic.
        local.direction.Normalize();

        // If the ray got an intersection
        var rc = graphic.rectTransform.rect;
        var t = -1.0f; var n = Vector3.zero;
        if (!RayRectIntersect(local, rc, float.MaxValue, out t, out n))
            return false;

        // Convert the ray back to world and setup hit info
        var w = m.inverse;

        hit.graph = graphic;
        // The local hit point is mapped back to world space through the inverse of the same
        // matrix.
        hit.worldPos = w.MultiplyPoint(local.GetPoint(t));
        if ((hit.worldPos - ray.origin).magnitude > dist)
            return false;

        return true;
    }

    bool RayGraphicIntersectCurved(Ray ray, Graphic graphic, float dist, ref GraphicHit hit) {

        hit.graph = null;

        var tessellator = graphic.GetComponent<SolvodexUICurveTessellator>();
        if (tessellator == null)
            return false;

        // Transform the ray into canvas local space
        var local = ray;
        var m = tessellator.WorldToLocal;
        local.origin = m.MultiplyPoint(ray.origin);
        local.direction = m.MultiplyVector(ray.direction);
        local.direction.Normalize();

        var radius = _curve.Ref.Radius;

        // If the ray got an intersection
        CylinderPatch patch;
        // The axis runs along local Y, with its centre pushed back by one radius. The surface
        // therefore touches the local origin at x = 0, matching the flat canvas plane at z = 0.
        patch.center = new Vector3(0.0f, 0.0f, -radius);
        patch.dir = Vector3.up;
        patch.radius = radius;
        patch.rect = graphic.rectTransform.rect;
 
        var t = -1.0f; var n = Vector3.zero;
        if (!RayCylinderPatchIntersect(local, patch, float.MaxValue, out t, out n))
            return false;

        // Convert the ray back to world and setup hit info
        var w = m.inverse;

        hit.graph = graphic;
        hit.worldPos = w.MultiplyPoint(local.GetPoint(t));
        if ((hit.worldPos - ray.origin).magnitude > dist)
            return false;

        return true;
    }

    public bool RayCanvasIntersectCurved(Ray ray, float dist, out float t, out Vector3 n) {

        // Transform the ray into canvas local space
        var local = new Ray(canvas.transform.worldToLocalMatrix.MultiplyPoint(ray.origin), canvas.transform.worldToLocalMatrix.MultiplyVector(ray.direction));
        local.direction.Normalize();

        var rt = (canvas.transform as RectTransform);
        var rc = rt.rect;
        
        var radius = _curve.Ref.Radius;

        t = -1.0f;

        CylinderPatch patch;
        patch.center = new Vector3(0.0f, 0.0f, -radius);
        patch.dir = Vector3.up;
        patch.radius = radius;
        patch.rect = rc;

        // If the ray hits the cylinder patch surface
        if (!RayCylinderPatchIntersect(local, patch, dist, out t, out n))
            return false;

        // Compute the local hit point and transform the normal to world
        var p = local.GetPoint(t);
        // Only the normal's direction is transformed. No translation is applied.
        n = canvas.transform.localToWorldMatrix.MultiplyVector(n);

        // Transform the local hit back to world
        p = canvas.transform.localToWorldMatrix.MultiplyPoint(p);

        // Override the distance since we already knew where we hit
        t = (p - ray.origin).magnitude;

        // World ray's intersection result
        return true;
    }

    public bool RayRectIntersect(Ray ray, Rect rc, float dist, out float t, out Vector3 n) {

        t = -1.0f; n = Vector3.zero;

        // One global plane on XOY
        var plane = new Plane(new Vector3(0, 0, -1), 0);

        // If the ray has no intersection with the plane
        if (!plane.Raycast(ray, out t))
            return false;

        // Check if the ray is too long
        if (t < 0.0f || t > dist) {
            return false;
        }

        // Check if the hit point is within canvas' boundary
        var hit = ray.GetPoint(t);

        // Rect.Contains with a Vector3 checks only x and y, which is enough because the point lies
        // on z = 0.
        if (!rc.Contains(hit)) {
            return false;
        }

        return true;
    }

    public bool RayCanvasIntersectFlat(Ray ray, float dist, out float t, out Vector3 n) {

        t = -1.0f; n = Vector3.zero;

        // Transform the ray into canvas local space
        var local = new Ray(canvas.transform.worldToLocalMatrix.MultiplyPoint(ray.origin), canvas.transform.worldToLocalMatrix.MultiplyVector(ray.direction));
        local.direction.Normalize();

        var rt = (canvas.transform as RectTransform);
        var rc = rt.rect;

        // One global plane on XOY
        if (!RayRectIntersect(local, rc, dist, out t, out n))
            return false;

        // Transform the local hit back to world
        n = canvas.transform.localToWorldMatrix.MultiplyVector(n);

        var p = local.GetPoint(t);
        p = canvas.transform.localToWorldMatrix.MultiplyPoint(p);
 
        // Override the distance since we already knew where we hit
        t = (p - ray.origin).magnitude;

        // World ray's intersection result
        return true;
    }

    // Cylinder intersection:
    // http://www.realtimerendering.com/intersections.html#I46
    bool RayCylinderIntersect(Ray r, Vector3 co, Vector3 cd, float cr, out float t) {

        var base2 = Vector3.Cross(r.origin - co, cd);
        var diff2 = Vector3.Cross(r.direction, cd);

        var a = Vector3.Dot(diff2, diff2);

        var b = 2.0f * Vector3.Dot(base2, diff2);
        var c = Vector3.Dot(base2, base2) - cr * cr;

        // A negative discriminant means the ray misses the cylinder, so no root exists.
        var delta2 = b * b - 4 * a * c;
        if (delta2 < 0) {
            t = -1.0f;
            return false;
        }

        // Takes the larger root, so t is the farther of the two points where the ray crosses the
        // infinite cylinder.
        t = (-b + Mathf.Sqrt(delta2)) / (2 * a);
        return true;
    }

    bool RayCylinderPatchIntersect(Ray ray, CylinderPatch patch, float dist, out float t, out Vector3 n) {

        t = -1.0f;
        n = Vector3.zero;

        // If the ray has no intersection with the cylinder
        if (!RayCylinderIntersect(ray, patch.center, patch.dir, patch.radius, out t)) {
            return false;
        }

        // Check if the ray is too long
        if (t < 0.0f || t > dist) {
            return false;
        }

        // Check if the hit point is within canvas' boundary
        var hit = ray.GetPoint(t);
        // Containment is tested relative to the cylinder centre, not the canvas origin, so the
        // angle math sees the axis at zero.
        var rel = hit - patch.center;

        if (!CylinderRectContains(patch.rect, rel)) {
            return false;
        }

        // The normal points from the hit point inward toward the cylinder centre.
        n = patch.center - ray.GetPoint(t);
        n.Normalize();

        return true;
    }

    // This method is required to fix the gap between canvas rect and its mesh rect
    // due to float number's precision issue
    bool CylinderRectContains(Rect rc, Vector3 pt) {

        var radius = _curve.Ref.Radius;

        // Height along the cylinder axis (local Y) is compared directly, because the axis is
        // straight.
        if (pt.y < rc.yMin || pt.y > rc.yMax)
            return false;

        // Asin yields an angle in [-π/2, π/2] from the axis-relative x. Points behind the centre
        // (z < 0) are mirrored into the back half, giving the full angle around the axis.
        var a = Mathf.Asin(pt.x / radius);
        if (pt.z < 0)
            a = Mathf.Sign(pt.x) * Mathf.PI - a;

        // Canvas x is arc length, so dividing by the radius gives the angle. For example, with
        // radius 1000 and xMax 500, hits up to 0.5 rad are inside.
        if (a < rc.xMin / radius || a > rc.xMax / radius) {
            return false;
        }

        return true;
    }

}

}
