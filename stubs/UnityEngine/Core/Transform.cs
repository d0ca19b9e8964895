// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, local/world pose, anchors and rects).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every GameObject's transform is a RectTransform, so the rect data lives here: the local position
    /// is stored as anchoredPosition (relative to the anchor reference point in the parent's rect) + z.
    /// </summary>
    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector2 m_AnchoredPosition;
        internal float m_LocalZ;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal Transform() { }

        #region Hierarchy

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (!ReferenceEquals(t.m_Parent, null)) t = t.m_Parent;
                return t;
            }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        /// <summary>
        /// The children are copied before enumeration, so reparenting or destroying children inside
        /// a foreach still visits each original child once; Unity's enumerator reads children by
        /// index as it goes, so changes during the loop can skip or repeat children there.
        /// </summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            for (var p = parent; !ReferenceEquals(p, null); p = p.m_Parent)
            {
                if (ReferenceEquals(p, this))
                {
                    Debug.LogError("SetParent: the new parent is a child of '" + name + "'");
                    return;
                }
            }
            var go = m_GameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            AttachRaw(parent);
            if (worldPositionStays)
            {
                localRotation = ReferenceEquals(parent, null) ? wr : Quaternion.Inverse(parent.rotation) * wr;
                position = wp;
                if (ReferenceEquals(parent, null)) localScale = ws;
                else
                {
                    var ps = parent.lossyScale;
                    localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : 0, ps.y != 0 ? ws.y / ps.y : 0, ps.z != 0 ? ws.z / ps.z : 0);
                }
            }
            Engine.SendParentChanged(go);
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
            {
                if (nowActive) go.ActivateHierarchy();
                else go.DeactivateHierarchy();
            }
        }

        /// <summary>Moves the transform under parent (null = scene root), as the last sibling, without any callback.</summary>
        internal void AttachRaw(Transform parent)
        {
            var go = m_GameObject;
            if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
            else if (!go.m_Detached) Engine.RemoveRoot(go);
            m_Parent = parent;
            go.m_Detached = false;
            if (!ReferenceEquals(parent, null)) parent.m_Children.Add(this);
            else Engine.AddRoot(go);
        }

        internal void CopyLocalFrom(Transform s)
        {
            m_AnchoredPosition = s.m_AnchoredPosition;
            m_LocalZ = s.m_LocalZ;
            m_LocalRotation = s.m_LocalRotation;
            m_LocalScale = s.m_LocalScale;
            m_AnchorMin = s.m_AnchorMin;
            m_AnchorMax = s.m_AnchorMax;
            m_Pivot = s.m_Pivot;
            m_SizeDelta = s.m_SizeDelta;
        }

        List<Transform> SiblingList()
        {
            if (!ReferenceEquals(m_Parent, null)) return m_Parent.m_Children;
            return m_GameObject.m_Detached ? null : Engine.s_RootTransforms;
        }

        public int GetSiblingIndex()
        {
            var list = SiblingList();
            return list == null ? 0 : list.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            var list = SiblingList();
            if (list == null) return;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Finds a child by name or by path ("A/B"), inactive children included.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur.m_Children)
                {
                    if (!c.m_Destroyed && c.m_GameObject.name == part) { next = c; break; }
                }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        #endregion

        #region Local pose

        /// <summary>The point in the parent's local space that anchoredPosition is measured from.</summary>
        internal Vector2 AnchorReference()
        {
            if (ReferenceEquals(m_Parent, null)) return Vector2.zero;
            Rect pr = m_Parent.RectInternal();
            var aMin = new Vector2(pr.x + m_AnchorMin.x * pr.width, pr.y + m_AnchorMin.y * pr.height);
            var aMax = new Vector2(pr.x + m_AnchorMax.x * pr.width, pr.y + m_AnchorMax.y * pr.height);
            return new Vector2(aMin.x + (aMax.x - aMin.x) * m_Pivot.x, aMin.y + (aMax.y - aMin.y) * m_Pivot.y);
        }

        internal Vector2 SizeInternal()
        {
            Vector2 parentSize = Vector2.zero;
            if (!ReferenceEquals(m_Parent, null)) parentSize = m_Parent.SizeInternal();
            return new Vector2((m_AnchorMax.x - m_AnchorMin.x) * parentSize.x + m_SizeDelta.x,
                               (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y + m_SizeDelta.y);
        }

        internal Rect RectInternal()
        {
            var size = SizeInternal();
            return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
        }

        public Vector3 localPosition
        {
            get
            {
                var r = AnchorReference();
                return new Vector3(r.x + m_AnchoredPosition.x, r.y + m_AnchoredPosition.y, m_LocalZ);
            }
            set
            {
                var r = AnchorReference();
                m_AnchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
                m_LocalZ = value.z;
            }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        #endregion

        #region World pose

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);
                return ReferenceEquals(m_Parent, null) ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? localPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
            set { localPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        #endregion
    }

    public partial class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }

        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalZ); }
            set { m_AnchoredPosition = new Vector2(value.x, value.y); m_LocalZ = value.z; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        public Vector2 offsetMin
        {
            get { return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                var offset = value - offsetMin;
                m_SizeDelta -= offset;
                m_AnchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                var offset = value - offsetMax;
                m_SizeDelta += offset;
                m_AnchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }

        /// <summary>The rectangle in the transform's own local space, from the parent's rect, the anchors, sizeDelta and pivot.</summary>
        public Rect rect => RectInternal();

    }

    public partial class RectTransformUtility
    {
        /// <summary>Whether the screen point, projected through the camera onto the rect's plane, falls inside the rect.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null) return false;
            Vector3 local;
            if (!ScreenPointToLocalPoint(rect, screenPoint, cam, out local)) return false;
            return rect.rect.Contains(local);
        }

        static bool ScreenPointToLocalPoint(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 local)
        {
            local = Vector3.zero;
            if (cam == null)
            {
                // With no camera, the point (x, y, 0) is mapped straight into local space; Unity
                // instead casts a ray along the forward axis onto the rect's plane, so for a rect
                // that is rotated or off z = 0 the local point can differ from Unity's.
                local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
                return true;
            }
            var ray = cam.ScreenPointToRay(screenPoint);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            if (!plane.Raycast(ray, out enter)) return false;
            local = rect.InverseTransformPoint(ray.GetPoint(enter));
            return true;
        }
    }
}
