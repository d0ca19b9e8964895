using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using UnityEngine;
using VeltaTia.App;
using Xunit;

// The tests share one engine (its statics, the console): no two run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeltaTia.Tests
{
    /// <summary>
    /// What a test of the start's scene sets up, once for every test class that derives from it: a
    /// fresh engine and fresh game singletons, the console captured (the traces and the host's
    /// calls: Log), the content server replacement in-process on a free port with NetworkManager
    /// asking it, the host settings of app/host.json; then the start's scene (Boot), the host's
    /// messages to VELTATIAManager, the start's commands and frames as the start's loop runs them.
    /// Disposing undoes it all.
    /// </summary>
    public abstract class JobScene : IDisposable
    {
        protected const float FrameTime = 1f / 60f;

        readonly StringWriter output = new StringWriter();
        protected readonly Commands commands;
        protected ContentServer.Server server;
        readonly TextWriter console;
        readonly List<string> dataCopies = new List<string>();

        protected JobScene()
        {
            Reset();
            console = Console.Out;
            Console.SetOut(output);
            commands = new Commands(output);
            Serve(DataDir);
            HostSettings.Load(RepoPath(Path.Combine("app", "host.json")));
        }

        public virtual void Dispose()
        {
            // The live room's bars are plain singletons that outlive the scene: they are left
            // hidden for the next one (while this scene, which their states show, is still there).
            if (SingletonWithoutMono<GiftInfobarLayer>.Instance.GetState() == GiftStateEnum.Show)
            {
                SingletonWithoutMono<GiftInfobarLayer>.Instance.ChangeState(GiftStateEnum.Hide);
            }
            if (SingletonWithoutMono<ChatInfobarLayer>.Instance.GetState() == ChatStateEnum.Show)
            {
                SingletonWithoutMono<ChatInfobarLayer>.Instance.ChangeState(ChatStateEnum.Hide);
            }
            Console.SetOut(console);
            server.Stop();
            Reset();
            foreach (string dir in dataCopies)
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A fresh engine, and what the end of an app run lets go of which outlives a scene here:
        /// the state layers' states (UIStateLayerManager.OnDestroy; Engine.Reset destroys without
        /// callbacks), the modules with their caches and the message centre's observers (the
        /// panels of the scene), which MainManager.Awake registers anew.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            UnityEngine.Object.DestroyImmediate(SingletonManager<UIStateLayerManager>.Instance.gameObject);
            if (MessageCenter.Instance.areaObserverDic.Count > 0)
            {
                if (ModuleManager.Instance.GetModule<VideoListModule>(VeltaTiaModule.videoListModule) != null)
                {
                    ModuleManager.Instance.Destroy();
                }
                MessageCenter.Instance.Destroy();
            }
        }

        /// <summary>
        /// (Re)starts the content server on a data folder (DataDir: the repository's) and points
        /// NetworkManager at it.
        /// </summary>
        protected void Serve(string dataDir)
        {
            if (server != null)
            {
                server.Stop();
            }
            server = new ContentServer.Server(dataDir, 0);
            server.Start();
            NetworkManager.ServerUrl = server.BaseUrl;
        }

        /// <summary>
        /// A GET of the content server's route (as another client of the server), its body.
        /// </summary>
        protected string Get(string route)
        {
            using (HttpClient client = new HttpClient())
            using (HttpResponseMessage reply = client.Send(new HttpRequestMessage(HttpMethod.Get, server.BaseUrl + "/" + route)))
            using (StreamReader body = new StreamReader(reply.Content.ReadAsStream()))
            {
                return body.ReadToEnd();
            }
        }

        /// <summary>
        /// A copy of the repository's data folder with movies.json edited.
        /// </summary>
        protected string DataCopy(Action<JsonArray> edit)
        {
            string dir = Path.Combine(Path.GetTempPath(), "jobscene-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            dataCopies.Add(dir);
            foreach (string file in Directory.GetFiles(DataDir))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            JsonArray movies = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "movies.json"))).AsArray();
            edit(movies);
            File.WriteAllText(Path.Combine(dir, "movies.json"), movies.ToJsonString());
            return dir;
        }

        protected static JsonObject Film(JsonArray movies, string id)
        {
            return movies.Select(m => m.AsObject()).First(m => (string)m["id"] == id);
        }

        protected static string DataDir
        {
            get { return RepoPath(Path.Combine("stubs", "ContentServer", "data")); }
        }

        /// <summary>
        /// A path of the repository (this file is tests/VeltaTia.Tests/JobScene.cs).
        /// </summary>
        protected static string RepoPath(string relative, [CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", relative));
        }

        /// <summary>
        /// The host's login answer (isLogin) for a user; its session is "s" and the user id.
        /// </summary>
        protected static string LoginAnswer(string userId, string nickName = "小明", string avatar = "")
        {
            return "{\"Avatar\":\"" + avatar + "\",\"NickName\":\"" + nickName + "\",\"UserId\":\"" + userId
                + "\",\"SessId\":\"s" + userId + "\",\"isVeltatiaVip\":false}";
        }

        #region The scene

        /// <summary>
        /// The scene as the start builds it, and its first frame.
        /// </summary>
        protected void Boot()
        {
            SceneBuilder.Build();
            Step();
        }

        protected static PanelManager Panels
        {
            get { return SingletonManager<PanelManager>.Instance; }
        }

        protected static T Panel<T>(PanelType type) where T : BasePanel
        {
            return Panels.GetPanel<T>(type);
        }

        protected static NoticePanel Notice
        {
            get { return Panel<NoticePanel>(PanelType.NoticePanel); }
        }

        protected static VideoManager Video
        {
            get { return SingletonManager<VideoManager>.Instance; }
        }

        protected string Log
        {
            get { return output.ToString(); }
        }

        /// <summary>
        /// How often the text stands in the log.
        /// </summary>
        protected int Count(string text)
        {
            return Log.Split(new[] { text }, StringSplitOptions.None).Length - 1;
        }

        #endregion

        #region Driving it

        /// <summary>
        /// The host's UnitySendMessage to VELTATIAManager (which must have the method), no frame.
        /// </summary>
        protected static void Message(string method, string arg)
        {
            Assert.True(Engine.SendMessage("VELTATIAManager", method, arg));
        }

        /// <summary>
        /// The host's message, then frames (one by default).
        /// </summary>
        protected void Send(string method, string arg, int frames = 1)
        {
            Message(method, arg);
            Frames(frames);
        }

        /// <summary>
        /// A key (Escape is the Android back key) down during the next frame, then frames (one by
        /// default).
        /// </summary>
        protected void Key(KeyCode key, int frames = 1)
        {
            Engine.PressKey(key);
            Frames(frames);
        }

        /// <summary>
        /// A command of the start, then the frame it asks for.
        /// </summary>
        protected void Do(string line)
        {
            commands.Execute(line, 0);
            Step();
        }

        /// <summary>
        /// The start's `enter PATH` (the gaze then rests there), without a frame; the object must be
        /// active.
        /// </summary>
        protected void EnterGaze(string path)
        {
            GameObject target = Scene.Find(path);
            Assert.True(target != null && target.activeInHierarchy, path + " is not active");
            commands.Execute("enter " + path, 0);
        }

        /// <summary>
        /// The hierarchy path of a component's object, as the start's commands take it.
        /// </summary>
        protected static string PathOf(Component target)
        {
            string path = target.name;
            for (Transform t = target.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        /// <summary>
        /// One frame, as the start's loop runs it (the engine's frame, then the commands'), once
        /// the requests made before it are answered: a reply lands on the frame after its request,
        /// however fast the machine.
        /// </summary>
        protected void Step()
        {
            WWW.WaitForAnswers();
            Engine.Step(FrameTime);
            commands.FrameDone();
        }

        /// <summary>
        /// Frames.
        /// </summary>
        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Frames of game time.
        /// </summary>
        protected void Run(float seconds)
        {
            for (float t = 0f; t < seconds; t += FrameTime)
            {
                Step();
            }
        }

        /// <summary>
        /// Frames until the condition holds, at most 600 frames (10 s of game time); returns
        /// whether it holds.
        /// </summary>
        protected bool Until(Func<bool> condition)
        {
            for (int frame = 0; frame < 600 && !condition(); frame++)
            {
                Step();
            }
            return condition();
        }

        #endregion

        /// <summary>
        /// Catches the message centre's events (Messages) and the livecast view messages (Named).
        /// </summary>
        protected class Catch : IExecute, ILCMediator
        {
            public readonly List<object> Messages = new List<object>();
            public readonly List<KeyValuePair<string, object>> Named = new List<KeyValuePair<string, object>>();

            public void Execute(string eventCode, object message)
            {
                Messages.Add(message);
            }

            public void HandleMessage(string messageName, object message)
            {
                Named.Add(new KeyValuePair<string, object>(messageName, message));
            }

            public bool Has(string name)
            {
                return Named.Any(p => p.Key == name);
            }

            public object Last(string name)
            {
                return Named.Last(p => p.Key == name).Value;
            }
        }

        /// <summary>
        /// Catches the pages the video list module sends its panels (SET_VIDEO_LIST).
        /// </summary>
        protected static Catch CatchVideoList()
        {
            Catch pages = new Catch();
            MessageCenter.Instance.GetObserver(AreaCode.VIDEO_LIST).Add("SET_VIDEO_LIST", pages);
            return pages;
        }
    }
}
