// Stand-in for the Unity engine: UnityEngine.Object (names, instance ids, "fake null", Destroy, Instantiate with a deep clone of the hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextInstanceId;

        internal int m_InstanceID;
        internal bool m_Destroyed;
        internal bool m_DestroyPending;
        string m_Name;

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceId);
        }

        internal virtual string NameInternal
        {
            get { return m_Name ?? ""; }
            set { m_Name = value; }
        }

        public string name
        {
            // Reading the name still gives the stored value after the object has been destroyed,
            // whereas Unity throws when the name of a destroyed object is read.
            get { return NameInternal; }
            set { NameInternal = value; }
        }

        public int GetInstanceID() => m_InstanceID;

        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        /// <summary>True when the reference is null or the object was destroyed ("fake null").</summary>
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            var o = other as Object;
            if (ReferenceEquals(o, null) && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() => m_InstanceID;

        #region Destroy

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys the object at the end of the current frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so assets are destroyed like any other
        /// object; Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is a single scene that is never unloaded: nothing to do.
        }

        #endregion

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent);
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent);

        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextInstanceId);
            copy.m_Destroyed = false;
            copy.m_DestroyPending = false;
            return copy;
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (var o in Engine.EnumerateSceneObjects(type, includeInactive)) return o;
            return null;
        }

        #endregion
    }

    /// <summary>Deep clone of GameObject hierarchies for Instantiate, with references inside the hierarchy remapped.</summary>
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>With a parent the clone keeps the original's local values; without, it is a root at the original's world pose.</summary>
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Assets (materials, textures, ...): a copy of the object with the same field values.
                var m = original as Material;
                if (m != null) return new Material(m) { name = m.name + "(Clone)" };
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneGameObject(srcGo, map);
            var pairs = new List<KeyValuePair<object, object>>();
            foreach (var kv in map) if (kv.Key is Component && !(kv.Key is Transform)) pairs.Add(kv);
            foreach (var kv in pairs) CopyFields(kv.Key, kv.Value, map, true);
            clone.name = srcGo.name + "(Clone)";

            // Place the clone.
            var t = clone.transform;
            var st = srcGo.transform;
            if (parent != null)
            {
                t.AttachRaw(parent);
            }
            else
            {
                t.AttachRaw(null);
                if (!ReferenceEquals(st.m_Parent, null))
                {
                    t.localRotation = st.rotation;
                    t.localPosition = st.position;
                    t.localScale = st.lossyScale;
                }
            }

            // Register the behaviours in hierarchy order, then run Awake/OnEnable if active.
            RegisterBehaviours(clone);
            if (clone.activeInHierarchy) clone.ActivateHierarchy();

            if (original is GameObject) return clone;
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : clone;
        }

        static void RegisterBehaviours(GameObject go)
        {
            foreach (var c in go.m_Components)
            {
                var mb = c as MonoBehaviour;
                if (mb != null) Engine.RegisterBehaviour(mb);
            }
            foreach (var child in go.transform.m_Children.ToArray()) RegisterBehaviours(child.gameObject);
        }

        static GameObject CloneGameObject(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            map[src] = go;
            var st = src.transform;
            var t = go.transform;
            map[st] = t;
            t.CopyLocalFrom(st);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                if (c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in st.m_Children)
            {
                if (child.m_Destroyed) continue;
                var cgo = CloneGameObject(child.gameObject, map);
                cgo.transform.m_Parent = t;
                t.m_Children.Add(cgo.transform);
                cgo.m_Detached = false;
            }
            return go;
        }

        static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);

        static FieldInfo[] GetFields(Type type)
        {
            lock (s_Fields)
            {
                FieldInfo[] fields;
                if (s_Fields.TryGetValue(type, out fields)) return fields;
                var list = new List<FieldInfo>();
                // Private instance fields are copied unless marked NonSerialized, whereas Unity's
                // serializer copies only public fields and fields marked SerializeField.
                for (var t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral) continue;
                        if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        list.Add(f);
                    }
                }
                fields = list.ToArray();
                s_Fields[type] = fields;
                return fields;
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool isComponent)
        {
            if (isComponent)
            {
                var sb = src as Behaviour;
                if (sb != null) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            }
            foreach (var f in GetFields(src.GetType()))
            {
                object value;
                if (TryCloneValue(f.GetValue(src), map, out value)) f.SetValue(dst, value);
            }
        }

        static bool IsListType(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>Copies a field value the way the engine's serializer would; false = leave the clone's own value.</summary>
        static bool TryCloneValue(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null) return true;
            var uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                if (map.TryGetValue(uo, out mapped)) result = mapped;
                return true;
            }
            var type = value.GetType();
            if (type.IsValueType || value is string) return true;
            if (value is Delegate) return false;
            object done;
            // A plain object that was already copied is taken from the map, so shared references
            // and cycles come through into the clone; Unity's serializer copies Serializable
            // classes by value, giving each reference its own copy unless the field is marked
            // SerializeReference.
            if (map.TryGetValue(value, out done)) { result = done; return true; }
            var arr = value as Array;
            if (arr != null)
            {
                var et = type.GetElementType();
                if (typeof(Delegate).IsAssignableFrom(et)) return false;
                var na = Array.CreateInstance(et, arr.Length);
                map[value] = na;
                for (int i = 0; i < arr.Length; i++)
                {
                    object v;
                    na.SetValue(TryCloneValue(arr.GetValue(i), map, out v) ? v : null, i);
                }
                result = na;
                return true;
            }
            if (IsListType(type))
            {
                var et = type.GetGenericArguments()[0];
                if (typeof(Delegate).IsAssignableFrom(et)) return false;
                var src = (IList)value;
                var nl = (IList)Activator.CreateInstance(type);
                map[value] = nl;
                foreach (var item in src)
                {
                    object v;
                    nl.Add(TryCloneValue(item, map, out v) ? v : null);
                }
                result = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IDictionary))
            {
                object copy;
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map, false);
                result = copy;
                return true;
            }
            // Not serialized by the engine: the clone keeps the value its constructor gave.
            return false;
        }
    }
}
