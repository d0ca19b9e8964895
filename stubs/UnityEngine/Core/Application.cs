// Stand-in for the Unity engine: Application, Debug, Time, Input, Touch, Screen, PlayerPrefs, Resources, SceneManager, CrashReport, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    public partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static int s_TargetFrameRate = -1;

        /// <summary>$VELTATIA_DATA if set, else a folder under the system temp folder (created on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("VELTATIA_DATA");
                var path = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "VeltaTiaData") : env;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int targetFrameRate
        {
            get { return s_TargetFrameRate; }
            set { s_TargetFrameRate = value; }
        }

        /// <summary>
        /// Always reports Android, whatever machine runs the code; Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static bool isPlaying => true;




        /// <summary>Logs and sets Engine.QuitRequested; the start decides when to stop.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            if (handler == null) return;
            try
            {
                handler(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Debug.Write("Exception in logMessageReceived: " + e.Message);
            }
        }

        internal static void ResetState()
        {
            logMessageReceived = null;
            s_TargetFrameRate = -1;
        }
    }

    public partial class Debug
    {
        static readonly object s_Lock = new object();


        internal static void Write(string line)
        {
            // Line breaks in a message are turned into spaces, so each message prints as one line;
            // Unity keeps multi-line messages as they are.
            line = (line ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            lock (s_Lock)
            {
                Console.Out.WriteLine(line);
                Console.Out.Flush();
            }
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        static void Emit(string prefix, string condition, LogType type, string stack)
        {
            Write(prefix + condition);
            Application.RaiseLog(condition, stack ?? "", type);
        }

        public static void Log(object message) => Emit("", Text(message), LogType.Log, null);
        /// <summary>
        /// The context object is ignored here and in the other context overloads; Unity uses it to
        /// tie the message to that object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => Emit("Warning: ", Text(message), LogType.Warning, null);
        public static void LogWarning(object message, Object context) => LogWarning(message);

        public static void LogError(object message) => Emit("Error: ", Text(message), LogType.Error, Environment.StackTrace);
        public static void LogError(object message, Object context) => LogError(message);

        public static void LogException(Exception exception)
        {
            if (exception == null) return;
            string condition = exception.GetType().Name + ": " + exception.Message;
            string stack = exception.StackTrace ?? "";
            string where = "";
            var firstFrame = stack.Split('\n')[0].Trim();
            if (firstFrame.Length > 0) where = " (" + firstFrame + ")";
            Write("Exception: " + condition + where);
            Application.RaiseLog(condition, stack, LogType.Exception);
        }

        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Write("DrawLine " + start + " -> " + end + " " + color);
    }

    /// <summary>Game time, advanced by Engine.Step.</summary>
    public partial class Time
    {
        internal static double s_Time;
        internal static double s_Realtime;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        static float s_TimeScale = 1f;

        public static float time => (float)s_Time;
        public static float deltaTime => s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float realtimeSinceStartup => (float)s_Realtime;
        public static int frameCount => s_FrameCount;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        internal static void Advance(float dt)
        {
            if (dt < 0) dt = 0;
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_Realtime += dt;
        }

        internal static void ResetState()
        {
            s_Time = s_Realtime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0;
            s_FrameCount = 0;
            s_TimeScale = 1f;
        }
    }

    public partial struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Keys come from Engine.PressKey (down for the next frame only); touches from Engine.SetTouches.</summary>
    public partial class Input
    {
        internal static HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_FrameKeys = new HashSet<KeyCode>();
        internal static Touch[] s_Touches = new Touch[0];

        internal static void BeginFrame()
        {
            s_FrameKeys = s_PendingKeys;
            s_PendingKeys = new HashSet<KeyCode>();
        }

        internal static void EndFrame() => s_FrameKeys.Clear();

        internal static void ResetState()
        {
            s_PendingKeys = new HashSet<KeyCode>();
            s_FrameKeys = new HashSet<KeyCode>();
            s_Touches = new Touch[0];
        }

        public static bool GetKeyDown(KeyCode key) => s_FrameKeys.Contains(key);
        /// <summary>
        /// Same as GetKeyDown, so a key counts as held only on the one frame it was pressed;
        /// Unity's GetKey stays true on every frame the key is held down.
        /// </summary>
        public static bool GetKey(KeyCode key) => s_FrameKeys.Contains(key);

        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

    }

    public partial class Screen
    {
        static ScreenOrientation s_Orientation = ScreenOrientation.LandscapeLeft;

        /// <summary>
        /// Fixed at 1920 x 1080, even after orientation changes; Unity reports the real screen
        /// size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;

        /// <summary>Read/write; changing it changes nothing else (width and height stay).</summary>
        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set { s_Orientation = value; }
        }


        internal static void ResetState() => s_Orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>In memory only.</summary>
    public partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void DeleteAll() => s_Values.Clear();
    }

    /// <summary>Loads what Engine.RegisterResource registered.</summary>
    public partial class Resources
    {
        public static Object Load(string path)
        {
            Object o;
            return path != null && Engine.s_Resources.TryGetValue(path, out o) && !Object.IsNull(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Unloads nothing and gives an operation that has already finished; Unity frees unused
        /// assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);

    }

    /// <summary>No crash reports on this engine.</summary>
    public partial class CrashReport
    {
        public static CrashReport[] reports => new CrashReport[0];
        public static void RemoveAll() { }

        public readonly string text;

    }

    public partial class SystemInfo
    {
        public static CopyTextureSupport copyTextureSupport => CopyTextureSupport.None;
        public static bool supportsComputeShaders => false;
    }
}

namespace UnityEngine.SceneManagement
{
    public partial class SceneManager
    {
        /// <summary>There is one scene built in code: logs that the scene would load and gives a finished operation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Debug.Log("SceneManager: scene '" + sceneName + "' would load now");
            return new AsyncOperation(true);
        }

    }
}
