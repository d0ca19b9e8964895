// Stand-in for the Unity engine: GameObject (activation, components, RequireComponent, lookups, Find, tags and layers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal RectTransform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>A root that is not part of the scene (a prefab asset, or a clone being built).</summary>
        internal bool m_Detached;
        internal string m_Tag = "Untagged";
        internal int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool detached)
        {
            this.name = name;
            m_Detached = detached;
            // Every object here gets a RectTransform as its transform, unlike Unity, where a new
            // GameObject gets a plain Transform and only UI objects carry a RectTransform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!detached) Engine.AddRoot(this);
        }

        public GameObject gameObject => this;

        public Transform transform => m_Transform;

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag in this stub, unlike Unity, which throws when the
            // tag is not defined in the project's tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag just gives false here, whereas
        /// Unity reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_Tag == tag;

        public int layer
        {
            get { return m_Layer; }
            // No range check is made, so any int is stored here, while Unity accepts only layers 0
            // to 31 and logs an error otherwise.
            set { m_Layer = value; }
        }

        public bool activeSelf => m_ActiveSelf;

        // A prefab asset (outside the scene) is searched as active when it and its parents are active.
        bool activeForLookup
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    var go = t.m_GameObject;
                    if (!go.m_ActiveSelf) return false;
                    if (ReferenceEquals(t.m_Parent, null)) return !go.m_Detached;
                    t = t.m_Parent;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before == after) return;
            if (after) ActivateHierarchy();
            else DeactivateHierarchy();
        }

        /// <summary>Runs Awake (first time) and OnEnable for every behaviour of this newly active-in-hierarchy object and its active children.</summary>
        internal void ActivateHierarchy()
        {
            foreach (var c in m_Components.ToArray())
            {
                if (!activeInHierarchy) return;
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) mb.AwakeAndEnable();
            }
            foreach (var child in m_Transform.m_Children.ToArray())
            {
                if (!activeInHierarchy) return;
                var cgo = child.m_GameObject;
                if (cgo.m_ActiveSelf && !cgo.m_Destroyed && ReferenceEquals(child.m_Parent, m_Transform)) cgo.ActivateHierarchy();
            }
        }

        /// <summary>Runs OnDisable and stops the coroutines of every behaviour of this object and its children that were live.</summary>
        internal void DeactivateHierarchy()
        {
            foreach (var c in m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) mb.DisableForDeactivation();
            }
            foreach (var child in m_Transform.m_Children.ToArray())
            {
                var cgo = child.m_GameObject;
                if (cgo.m_ActiveSelf && !cgo.m_Destroyed) cgo.DeactivateHierarchy();
            }
        }

        #region AddComponent

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) return null;
            if (componentType == null) throw new ArgumentNullException(nameof(componentType));
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
            if (componentType.IsAbstract || componentType.IsInterface || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + componentType.Name + " to '" + name + "'");
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (rt == null || rt.IsAbstract || rt.IsInterface) continue;
                    if (GetComponent(rt) == null) AddComponent(rt);
                }
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                foreach (var c in m_Components)
                {
                    if (!c.m_Destroyed && c.GetType() == componentType)
                    {
                        Debug.LogWarning("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
                        return null;
                    }
                }
            }
            var comp = (Component)Activator.CreateInstance(componentType, true);
            comp.m_GameObject = this;
            m_Components.Add(comp);
            var mb = comp as MonoBehaviour;
            if (mb != null)
            {
                Engine.RegisterBehaviour(mb);
                if (activeInHierarchy) mb.AwakeAndEnable();
            }
            return comp;
        }

        #endregion

        #region GetComponent

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            CollectOwn(typeof(T), list);
            return list.ToArray();
        }

        internal void CollectOwn<T>(Type type, List<T> into)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeForLookup) return null;
            var own = GetComponent(type);
            if (own != null) return own;
            foreach (var child in m_Transform.m_Children)
            {
                var cgo = child.m_GameObject;
                if (cgo.m_Destroyed || (!includeInactive && !cgo.m_ActiveSelf)) continue;
                var found = cgo.GetComponentInChildren(type, includeInactive);
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }


        internal void CollectChildren<T>(Type type, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !activeForLookup) return;
            CollectChildrenRec(type, includeInactive, into);
        }

        void CollectChildrenRec<T>(Type type, bool includeInactive, List<T> into)
        {
            CollectOwn(type, into);
            foreach (var child in m_Transform.m_Children)
            {
                var cgo = child.m_GameObject;
                if (cgo.m_Destroyed || (!includeInactive && !cgo.m_ActiveSelf)) continue;
                cgo.CollectChildrenRec(type, includeInactive, into);
            }
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T), false);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                var go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectParents(typeof(T), includeInactive, list);
            return list.ToArray();
        }


        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectParents(type, includeInactive, list);
            return list.ToArray();
        }

        internal void CollectParents<T>(Type type, bool includeInactive, List<T> into)
        {
            for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                var go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                go.CollectOwn(type, into);
            }
        }

        #endregion

        #region Find

        /// <summary>Finds an active object by name, or by hierarchy path ("A/B/C", "/Root/Child").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                return Engine.FindByPath(name, false);
            }
            foreach (var root in Engine.RootArray())
            {
                var found = FindActiveByName(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActiveByName(GameObject go, string name)
        {
            if (go.m_Destroyed || !go.m_ActiveSelf) return null;
            if (go.name == name) return go;
            foreach (var child in go.m_Transform.m_Children)
            {
                var found = FindActiveByName(child.m_GameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        #endregion
    }
}
