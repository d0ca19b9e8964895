// The scene, built in code as the engine would load it (there are no scene or prefab files): the
// Google VR camera rig (GvrMain / Head / Main Camera, and the canvas that follows the head), the
// event system with its input modules, one object per manager the code reaches through
// SingletonManager<T>.Instance (each named after its class: the host sends its messages to
// "VELTATIAManager"), the ten panels on the PanelManager's object (the world canvas), the crash
// reporter, and the `Timer/Timer` resource; the references the scene would have set, the prefabs
// and their art are blank placeholders (Placeholders).
// Everything is built inactive, filled, then switched on in the project's script execution order:
// MainManager.Awake builds the players and the message centre, so it runs before the players'
// managers are enabled and before any Start.
using System.Collections.Generic;
using System.Linq;
using UGUIExt;
using UnityEngine;
using UnityEngine.EventSystems;

namespace VeltaTia.App
{
    public static class SceneBuilder
    {
        /// <summary>
        /// The managers, in the order they are switched on. VideoManager and LCLiveManager hold the
        /// players MainManager.Awake binds, so they must be findable (active) when it runs, and their
        /// OnEnable (which starts the players' timers) must come after it: they are switched on
        /// disabled and enabled once MainManager is awake. LCAppInit.Awake asks the PanelManager for
        /// a panel, so the PanelManager comes before it.
        /// </summary>
        static readonly System.Type[] Managers =
        {
            typeof(LCCoroutineManager),
            typeof(NetworkManager),
            typeof(LCMessageCenter),
            typeof(LCModelManager),
            typeof(LCPoolManager),
            typeof(VeltaTiaResourceManager),
            typeof(ADManager),
            typeof(TweenManager),
            typeof(UIStateLayerManager),
            typeof(UIManager),
            typeof(VideoManager),
            typeof(LCLiveManager),
            typeof(MainManager),
            typeof(PanelManager),
            typeof(LCAppInit),
            typeof(VELTATIAManager),
        };

        static readonly System.Type[] EnabledAfterMainManager = { typeof(VideoManager), typeof(LCLiveManager) };

        /// <summary>
        /// The ten panels under the PanelManager's object (the world canvas), inactive until
        /// PanelManager shows them (ShowPanel, InitPanel's SetDefault) or the code switches them on,
        /// except two that nothing switches on: the lock overlay (LockPanel: the volume and login
        /// reminders, hidden by its own timer) and the player's info bar, which lives inside the
        /// player panel (VideoInfobarPanel: its Update needs a film, and it shows whenever the
        /// player does).
        /// </summary>
        static readonly PanelPlace[] Panels =
        {
            new PanelPlace(typeof(MainPagePanel), null, false),
            new PanelPlace(typeof(ListPagePanel), null, false),
            new PanelPlace(typeof(VideoPanel), null, false),
            new PanelPlace(typeof(VideoInfobarPanel), typeof(VideoPanel), true),
            new PanelPlace(typeof(HandPanel), null, false),
            new PanelPlace(typeof(LCLandscapePanel), null, false),
            new PanelPlace(typeof(LCInfoPanel), null, false),
            new PanelPlace(typeof(NoticePanel), null, false),
            new PanelPlace(typeof(LockPanel), null, true),
            new PanelPlace(typeof(PhoneInfoPanel), null, false),
        };

        struct PanelPlace
        {
            public readonly System.Type Type;
            public readonly System.Type Parent;
            public readonly bool Active;

            public PanelPlace(System.Type type, System.Type parent, bool active)
            {
                Type = type;
                Parent = parent;
                Active = active;
            }
        }

        /// <summary>
        /// Builds the scene and switches it on. Returns its root objects.
        /// </summary>
        public static List<GameObject> Build()
        {
            List<GameObject> roots = new List<GameObject>();
            List<Component> shared = new List<Component>();

            // The Google VR rig: the viewer, the tracked head, the main camera.
            GameObject rig = NewRoot("GvrMain", roots);
            shared.Add(rig.AddComponent<GvrViewer>());
            GameObject head = NewChild("Head", rig);
            shared.Add(head.AddComponent<GvrHead>());
            GameObject mainCamera = NewChild("Main Camera", head);
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            shared.Add(mainCamera.AddComponent<StereoController>());
            // The world canvas that follows the head (notices, the locked player's panels).
            GameObject headCanvas = NewChild("HeadCanvas", head);
            headCanvas.AddComponent<Canvas>();

            // The event system with the gaze input module and the touch one (hand mode).
            GameObject eventSystem = NewRoot("EventSystem", roots);
            shared.Add(eventSystem.AddComponent<EventSystem>());
            shared.Add(eventSystem.AddComponent<GvrPointerInputModule>());
            shared.Add(eventSystem.AddComponent<StandaloneInputModule>());

            List<GameObject> managerRoots = new List<GameObject>();
            foreach (System.Type type in Managers)
            {
                GameObject go = NewRoot(type.Name, roots);
                shared.Add(go.AddComponent(type));
                managerRoots.Add(go);
            }

            // The PanelManager's object is the world canvas the panels sit on.
            GameObject panelManager = managerRoots[System.Array.IndexOf(Managers, typeof(PanelManager))];
            panelManager.AddComponent<Canvas>();
            Dictionary<System.Type, GameObject> panels = new Dictionary<System.Type, GameObject>();
            foreach (PanelPlace place in Panels)
            {
                GameObject panel = NewChild(place.Type.Name, place.Parent == null ? panelManager : panels[place.Parent]);
                panel.SetActive(place.Active);
                shared.Add(panel.AddComponent(place.Type));
                panels[place.Type] = panel;
            }
            // The gaze group the live room's triggers join (LivecastTrigger.livecastTrigger, of the
            // notice and of the live info panel's unlock): it shows the cursor only while the gaze
            // is on one of them.
            shared.Add(panels[typeof(LCInfoPanel)].AddComponent<TriggerGroup>());

            GameObject crashReporter = NewRoot("CrashReporter", roots);
            crashReporter.AddComponent<CrashReporter>();

            // The timer prefab TimerUtil.InitTimer loads (Resources.Load<GameObject>("Timer/Timer")).
            GameObject timer = Engine.CreatePrefab("Timer");
            timer.AddComponent<TimerMono>();

            Dictionary<string, GameObject> sceneObjects = new Dictionary<string, GameObject>
            {
                { "PanelManager", panelManager },
                { "HeadCanvas", headCanvas },
                { "Head", head },
                { "Main Camera", mainCamera },
            };
            new Placeholders(shared, sceneObjects).Fill(roots.Concat(new[] { timer }));
            Engine.RegisterResource("Timer/Timer", timer);

            // Switched on in order; the players' managers wait, disabled, for MainManager.Awake.
            List<MonoBehaviour> waiting = new List<MonoBehaviour>();
            foreach (System.Type type in EnabledAfterMainManager)
            {
                MonoBehaviour behaviour = (MonoBehaviour)shared.First(c => c.GetType() == type);
                behaviour.enabled = false;
                waiting.Add(behaviour);
            }
            foreach (GameObject root in roots)
            {
                root.SetActive(true);
            }
            foreach (MonoBehaviour behaviour in waiting)
            {
                behaviour.enabled = true;
            }
            return roots;
        }

        static GameObject NewRoot(string name, List<GameObject> roots)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        static GameObject NewChild(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }

    /// <summary>
    /// Finds objects by hierarchy path, inactive ones included ("Root/Child", or a name). A part
    /// NAME#N below the first is the N-th (from 0) child of that name, as the grids' cells (clones
    /// of one prefab) share a name: "UserDataGrid/menuPrefab(Clone)#2".
    /// </summary>
    public static class Scene
    {
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim().Split('/');
            int plain = 0;
            while (plain < parts.Length && parts[plain].IndexOf('#') < 0)
            {
                plain++;
            }
            GameObject go = plain == 0 ? null : Engine.Find(string.Join("/", parts, 0, plain));
            for (int i = plain; i < parts.Length && go != null; i++)
            {
                go = Child(go, parts[i]);
            }
            return go;
        }

        static GameObject Child(GameObject parent, string part)
        {
            int hash = part.LastIndexOf('#');
            int n;
            if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n))
            {
                hash = part.Length;
                n = 0;
            }
            string name = part.Substring(0, hash);
            Transform transform = parent.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.name == name && n-- == 0)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
