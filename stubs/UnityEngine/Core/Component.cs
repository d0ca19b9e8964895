// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (enabled, lifecycle state, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject?.m_Transform;

        internal override string NameInternal
        {
            get { return m_GameObject != null ? m_GameObject.name : base.NameInternal; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.NameInternal = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();

        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public Component[] GetComponentsInParent(Type type, bool includeInactive) => m_GameObject.GetComponentsInParent(type, includeInactive);
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                var mb = this as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || !mb.m_Awoken || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
                if (value) mb.EnableIfNeeded();
                else mb.DisableIfLive();
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        /// <summary>OnEnable ran and OnDisable did not since: the behaviour gets Start/Update/LateUpdate.</summary>
        internal bool m_Live;
        internal bool m_Started;
        internal bool m_DestroyCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal Action m_UpdateCall, m_LateUpdateCall;
        internal bool m_CallsResolved;

        #region Lifecycle (called by the engine)

        internal void AwakeAndEnable()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Engine.SendMessageTo(this, "Awake");
                if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
            }
            EnableIfNeeded();
        }

        internal void EnableIfNeeded()
        {
            if (m_Enabled && !m_Live && !m_Destroyed)
            {
                m_Live = true;
                Engine.SendMessageTo(this, "OnEnable");
            }
        }

        internal void DisableIfLive()
        {
            if (m_Live)
            {
                m_Live = false;
                Engine.SendMessageTo(this, "OnDisable");
            }
        }

        internal void DisableForDeactivation()
        {
            DisableIfLive();
            Engine.StopAllCoroutinesOf(this);
        }

        #endregion

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);

        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            var routine = Engine.InvokeCoroutineMethod(this, methodName, value, hasValue);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in m_Coroutines.ToArray())
                if (co.m_MethodName == methodName) Engine.StopCoroutine(co);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (var co in m_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Routine, routine)) Engine.StopCoroutine(co);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null || !ReferenceEquals(routine.m_Owner, this)) return;
            Engine.StopCoroutine(routine);
        }

        public void StopAllCoroutines() => Engine.StopAllCoroutinesOf(this);

        #endregion

        #region Invoke

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);


        public void CancelInvoke() => Engine.CancelInvokes(this, null);

        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);



        #endregion

    }
}
