// Stand-in for the Unity engine: the engine's own loop (not a Unity type) — frame stepping, message dispatch by name, coroutine scheduler, deferred destruction, and the host's entry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop, driven by the start and by tests. One frame (Step): Time advances; pending
    /// Start() of live behaviours, then Update(); Invokes and coroutines resume; LateUpdate(); the
    /// WaitForEndOfFrame coroutines; then the deferred Destroys.
    /// </summary>
    public static partial class Engine
    {
        internal static readonly List<Transform> s_RootTransforms = new List<Transform>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        static bool s_InEndOfFrame;
        static bool s_InStep;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float repeat;
            public int frame;
            public bool cancelled;
        }

        #region Public API (the start and the tests)

        /// <summary>The scene's root GameObjects in sibling order (creation order unless changed).</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get
            {
                var list = new List<GameObject>(s_RootTransforms.Count);
                foreach (var t in s_RootTransforms) list.Add(t.m_GameObject);
                return list;
            }
        }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of deltaTime seconds (unscaled; Time.timeScale applies to game time).</summary>
        public static void Step(float deltaTime)
        {
            if (s_InStep) throw new InvalidOperationException("Engine.Step called from inside a frame");
            s_InStep = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();

                var behaviours = s_Behaviours.ToArray();
                foreach (var mb in behaviours)
                {
                    if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        SendMessageTo(mb, "Start");
                    }
                }
                // As the engine's update list: a behaviour enabled during the Update pass joins it next frame.
                var updating = Array.FindAll(behaviours, mb => mb.m_Live && mb.m_Started);
                // Unlike Unity's player loop, a frame here never calls FixedUpdate or OnGUI;
                // behaviours that rely on those messages get no calls from Step.
                foreach (var mb in updating)
                {
                    if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    {
                        ResolveCalls(mb);
                        if (mb.m_UpdateCall != null) Call(mb.m_UpdateCall);
                    }
                }

                RunInvokes();
                ResumeCoroutines(false);

                foreach (var mb in behaviours)
                {
                    if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    {
                        ResolveCalls(mb);
                        if (mb.m_LateUpdateCall != null) Call(mb.m_LateUpdateCall);
                    }
                }

                s_InEndOfFrame = true;
                try { ResumeCoroutines(true); }
                finally { s_InEndOfFrame = false; }

                ProcessDestroys();
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Coroutines.RemoveAll(c => c.m_Done);
                s_Invokes.RemoveAll(i => i.cancelled);
                Input.EndFrame();
            }
            finally
            {
                s_InStep = false;
            }
        }

        /// <summary>
        /// The host's UnitySendMessage: finds the active GameObject by name (or path) and calls the method
        /// (public or not, with a (string) or () signature) on each of its components that has it.
        /// Returns whether one was found.
        /// </summary>
        public static bool SendMessage(string objectName, string methodName, string arg)
        {
            var go = GameObject.Find(objectName);
            if (go == null) return false;
            bool found = false;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                var mi = FindMethod(mb.GetType(), methodName, typeof(string)) ?? FindMethod(mb.GetType(), methodName, null);
                if (mi == null) continue;
                found = true;
                InvokeMethod(mb, mi, mi.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            return found;
        }

        /// <summary>Input.GetKeyDown(key) / GetKey(key) are true during the next frame only.</summary>
        public static void PressKey(KeyCode key) => Input.s_PendingKeys.Add(key);

        /// <summary>The touches Input reports from now on (none = no touch).</summary>
        public static void SetTouches(params Touch[] touches) => Input.s_Touches = touches ?? new Touch[0];

        /// <summary>What Resources.Load(path) returns. A scene GameObject given here becomes a prefab asset (leaves the scene).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) MakeAsset(go);
            s_Resources[path] = asset;
        }

        /// <summary>A new GameObject outside the scene (a prefab asset): its behaviours get no messages; Instantiate(prefab) gives live clones.</summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name, true);

        /// <summary>Calls OnApplicationPause(paused) on the behaviours of all active objects.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) continue;
                var mi = FindMethod(mb.GetType(), "OnApplicationPause", typeof(bool));
                if (mi != null) InvokeMethod(mb, mi, new object[] { paused });
            }
        }

        /// <summary>Finds a scene object by name or hierarchy path, inactive ones included.</summary>
        public static GameObject Find(string nameOrPath)
        {
            if (string.IsNullOrEmpty(nameOrPath)) return null;
            if (nameOrPath.IndexOf('/') >= 0) return FindByPath(nameOrPath, true);
            foreach (var go in AllSceneGameObjects(true))
                if (go.name == nameOrPath) return go;
            return null;
        }

        /// <summary>The hierarchy path of an object, "Root/Child/Leaf".</summary>
        public static string PathOf(GameObject go)
        {
            if (go == null) return null;
            var parts = new List<string>();
            for (var t = go.transform; !ReferenceEquals(t, null); t = t.m_Parent) parts.Insert(0, t.m_GameObject.name);
            return string.Join("/", parts);
        }

        /// <summary>Destroys every object (without callbacks) and clears the engine's statics, for tests.</summary>
        public static void Reset()
        {
            foreach (var t in s_RootTransforms.ToArray()) MarkDestroyed(t.m_GameObject);
            s_RootTransforms.Clear();
            foreach (var mb in s_Behaviours) MarkDestroyedComponent(mb);
            s_Behaviours.Clear();
            foreach (var co in s_Coroutines) co.m_Done = true;
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            s_Resources.Clear();
            s_MethodCache.Clear();
            QuitRequested = false;
            Time.ResetState();
            Input.ResetState();
            PlayerPrefs.DeleteAll();
            Screen.ResetState();
            Application.ResetState();
            Camera.s_All.Clear();
            RenderSettings.skybox = null;
            AndroidJavaObject.HostAnswers.Clear();
        }

        #endregion

        #region Scene bookkeeping

        internal static void AddRoot(GameObject go)
        {
            if (!s_RootTransforms.Contains(go.m_Transform)) s_RootTransforms.Add(go.m_Transform);
        }

        internal static void RemoveRoot(GameObject go) => s_RootTransforms.Remove(go.m_Transform);

        internal static void MakeAsset(GameObject go)
        {
            if (go.m_Destroyed) return;
            var t = go.m_Transform;
            if (!ReferenceEquals(t.m_Parent, null) || go.m_Detached) return;
            if (go.activeInHierarchy) go.DeactivateHierarchy();
            RemoveRoot(go);
            go.m_Detached = true;
        }

        internal static GameObject[] RootArray()
        {
            var arr = new GameObject[s_RootTransforms.Count];
            for (int i = 0; i < arr.Length; i++) arr[i] = s_RootTransforms[i].m_GameObject;
            return arr;
        }

        internal static IEnumerable<GameObject> AllSceneGameObjects(bool includeInactive)
        {
            foreach (var root in RootArray())
                foreach (var go in Walk(root, includeInactive))
                    yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) yield break;
            yield return go;
            foreach (var child in go.m_Transform.m_Children.ToArray())
                foreach (var g in Walk(child.m_GameObject, includeInactive))
                    yield return g;
        }

        internal static IEnumerable<Object> EnumerateSceneObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllSceneGameObjects(includeInactive))
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>"A/B/C": any object named A with that path below it; "/A/B": A must be a root.</summary>
        internal static GameObject FindByPath(string path, bool includeInactive)
        {
            bool rooted = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            if (parts.Length == 0 || parts[0].Length == 0) return null;
            IEnumerable<GameObject> starts = rooted ? (IEnumerable<GameObject>)RootArray() : AllSceneGameObjects(includeInactive);
            foreach (var start in starts)
            {
                if (start.m_Destroyed || start.name != parts[0]) continue;
                if (!includeInactive && !start.activeInHierarchy) continue;
                Transform cur = start.m_Transform;
                for (int i = 1; i < parts.Length && cur != null; i++)
                {
                    Transform next = null;
                    foreach (var c in cur.m_Children)
                    {
                        if (c.m_Destroyed || c.m_GameObject.name != parts[i]) continue;
                        if (!includeInactive && !c.m_GameObject.m_ActiveSelf) continue;
                        next = c;
                        break;
                    }
                    cur = next;
                }
                if (cur != null) return cur.m_GameObject;
            }
            return null;
        }

        internal static void RegisterBehaviour(MonoBehaviour mb) => s_Behaviours.Add(mb);

        #endregion

        #region Messages by name

        static readonly Dictionary<string, MethodInfo> s_MethodCache = new Dictionary<string, MethodInfo>();

        /// <summary>The most-derived instance method of that name (any visibility) taking (argType) or () when argType is null.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + (argType == null ? "" : argType.FullName);
            MethodInfo found;
            lock (s_MethodCache)
            {
                if (s_MethodCache.TryGetValue(key, out found)) return found;
            }
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (argType == null ? ps.Length == 0 : (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            lock (s_MethodCache)
            {
                s_MethodCache[key] = found;
            }
            return found;
        }

        static object InvokeMethod(object target, MethodInfo mi, object[] args)
        {
            try
            {
                return mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static void Call(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Calls an engine message (Awake, OnEnable, Start, OnDisable, OnDestroy, ...) if the behaviour declares it. An IEnumerator Start runs as a coroutine.</summary>
        internal static void SendMessageTo(MonoBehaviour mb, string message)
        {
            var mi = FindMethod(mb.GetType(), message, null);
            if (mi == null) return;
            var result = InvokeMethod(mb, mi, null);
            var routine = result as IEnumerator;
            if (routine != null && message == "Start") StartCoroutine(mb, routine, null);
        }

        static void ResolveCalls(MonoBehaviour mb)
        {
            if (mb.m_CallsResolved) return;
            mb.m_CallsResolved = true;
            mb.m_UpdateCall = MakeCall(mb, "Update");
            mb.m_LateUpdateCall = MakeCall(mb, "LateUpdate");
        }

        static Action MakeCall(MonoBehaviour mb, string name)
        {
            var mi = FindMethod(mb.GetType(), name, null);
            if (mi == null) return null;
            if (mi.ReturnType == typeof(void)) return (Action)mi.CreateDelegate(typeof(Action), mb);
            return () => mi.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void SendParentChanged(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (var c in go.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Awoken && !mb.m_Destroyed) SendMessageTo(mb, "OnTransformParentChanged");
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) SendParentChanged(child.m_GameObject);
        }

        internal static IEnumerator InvokeCoroutineMethod(MonoBehaviour mb, string methodName, object value, bool hasValue)
        {
            MethodInfo mi = null;
            if (hasValue) mi = FindMethod(mb.GetType(), methodName, value == null ? typeof(object) : value.GetType());
            if (mi == null) mi = FindMethod(mb.GetType(), methodName, null);
            if (mi == null && hasValue) mi = FindMethod(mb.GetType(), methodName, typeof(object));
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType)) return null;
            object[] args = mi.GetParameters().Length == 1 ? new[] { value } : null;
            return (IEnumerator)InvokeMethod(mb, mi, args);
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            owner.m_Coroutines.Add(co);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.m_Done) return;
                co.m_Wait = Coroutine.Wait.Run;
                bool more;
                try
                {
                    more = co.m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    Finish(co);
                    return;
                }
                object y = co.m_Routine.Current;
                int frame = Time.frameCount;
                if (y == null)
                {
                    co.m_Wait = Coroutine.Wait.NextFrame;
                    co.m_Frame = frame + 1;
                }
                else if (y is WaitForSeconds)
                {
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_Frame = frame;
                    co.m_Time = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.m_Wait = Coroutine.Wait.EndOfFrame;
                    co.m_Frame = s_InEndOfFrame ? frame + 1 : frame;
                }
                else if (y is Coroutine)
                {
                    var child = (Coroutine)y;
                    if (child.m_Done) continue;
                    co.m_Wait = Coroutine.Wait.Child;
                    (child.m_Waiters ?? (child.m_Waiters = new List<Coroutine>())).Add(co);
                }
                else if (y is CustomYieldInstruction || y is AsyncOperation)
                {
                    if (!IsWaiting(y)) continue;
                    co.m_Wait = Coroutine.Wait.Condition;
                    co.m_Condition = y;
                }
                else if (y is IEnumerator)
                {
                    var child = new Coroutine { m_Owner = co.m_Owner, m_Routine = (IEnumerator)y };
                    co.m_Owner.m_Coroutines.Add(child);
                    s_Coroutines.Add(child);
                    co.m_NestedChild = child;
                    co.m_Wait = Coroutine.Wait.Child;
                    child.m_Waiters = new List<Coroutine> { co };
                    Advance(child);
                    return; // the child's end resumes co
                }
                else
                {
                    co.m_Wait = Coroutine.Wait.NextFrame;
                    co.m_Frame = frame + 1;
                }
                return;
            }
        }

        static bool IsWaiting(object condition)
        {
            try
            {
                var cy = condition as CustomYieldInstruction;
                if (cy != null) return cy.keepWaiting;
                var ao = condition as AsyncOperation;
                return ao != null && !ao.isDone;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
            var waiters = co.m_Waiters;
            co.m_Waiters = null;
            if (waiters == null) return;
            foreach (var w in waiters)
            {
                if (w.m_Done || w.m_Wait != Coroutine.Wait.Child) continue;
                if (ReferenceEquals(w.m_NestedChild, co)) w.m_NestedChild = null;
                Advance(w);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co.m_Done) return;
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
            if (co.m_NestedChild != null) StopCoroutine(co.m_NestedChild);
            var waiters = co.m_Waiters;
            co.m_Waiters = null;
            if (waiters == null) return;
            foreach (var w in waiters)
            {
                if (w.m_Done || w.m_Wait != Coroutine.Wait.Child) continue;
                if (ReferenceEquals(w.m_NestedChild, co)) w.m_NestedChild = null;
                w.m_Wait = Coroutine.Wait.NextFrame;
                w.m_Frame = Time.frameCount + 1;
            }
        }

        internal static void StopAllCoroutinesOf(MonoBehaviour mb)
        {
            foreach (var co in mb.m_Coroutines.ToArray()) StopCoroutine(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            int frame = Time.frameCount;
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.EndOfFrame:
                        if (endOfFrame && frame >= co.m_Frame) Advance(co);
                        break;
                    case Coroutine.Wait.NextFrame:
                        if (!endOfFrame && frame >= co.m_Frame) Advance(co);
                        break;
                    case Coroutine.Wait.Seconds:
                        if (!endOfFrame && frame > co.m_Frame && Time.s_Time + 1e-5 >= co.m_Time) Advance(co);
                        break;
                    case Coroutine.Wait.Condition:
                        if (!endOfFrame && !IsWaiting(co.m_Condition)) Advance(co);
                        break;
                }
            }
        }

        #endregion

        #region Invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.s_Time + time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (var e in s_Invokes)
                if (ReferenceEquals(e.owner, mb) && (method == null || e.method == method)) e.cancelled = true;
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.owner.m_Destroyed) { e.cancelled = true; continue; }
                if (Time.frameCount <= e.frame || Time.s_Time + 1e-5 < e.time) continue;
                if (e.repeat > 0) e.time += e.repeat;
                else e.cancelled = true;
                var mi = FindMethod(e.owner.GetType(), e.method, null);
                if (mi == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                InvokeMethod(e.owner, mi, null);
            }
        }

        #endregion

        #region Destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t <= 0) obj.m_DestroyPending = true;
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, t <= 0 ? double.NegativeInfinity : Time.s_Time + t));
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = new List<Object>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    var kv = s_PendingDestroy[i];
                    if (kv.Value <= Time.s_Time + 1e-5)
                    {
                        due.Insert(0, kv.Key);
                        s_PendingDestroy.RemoveAt(i);
                    }
                }
                if (due.Count == 0) return;
                foreach (var o in due) if (!o.m_Destroyed) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            var c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) go.DeactivateHierarchy();
            CallOnDestroy(go);
            if (go.m_Destroyed) return;
            var t = go.m_Transform;
            if (!ReferenceEquals(t.m_Parent, null)) t.m_Parent.m_Children.Remove(t);
            else RemoveRoot(go);
            MarkDestroyed(go);
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.m_Awoken && !mb.m_Destroyed && !mb.m_DestroyCalled)
                {
                    mb.m_DestroyCalled = true;
                    SendMessageTo(mb, "OnDestroy");
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) CallOnDestroy(child.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components) MarkDestroyedComponent(c);
            foreach (var child in go.m_Transform.m_Children.ToArray()) MarkDestroyed(child.m_GameObject);
        }

        static void MarkDestroyedComponent(Component c)
        {
            c.m_Destroyed = true;
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            mb.m_Live = false;
            StopAllCoroutinesOf(mb);
            CancelInvokes(mb, null);
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.DisableIfLive();
                if (mb.m_Awoken && !mb.m_DestroyCalled)
                {
                    mb.m_DestroyCalled = true;
                    SendMessageTo(mb, "OnDestroy");
                }
            }
            MarkDestroyedComponent(c);
            c.m_GameObject?.m_Components.Remove(c);
        }

        #endregion
    }
}
