// Stand-in for the Unity engine: the Android Java bridge AndroidJavaObject / AndroidJavaClass (each call is printed; answers come from HostAnswers).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Every Call / Call&lt;T&gt; prints "[host] method(args)" to standard output. Call&lt;T&gt; answers from
    /// HostAnswers (java method name → answer text) converted to T; no answer gives default(T).
    /// </summary>
    public partial class AndroidJavaObject
    {
        /// <summary>The host's answers, keyed by Java method name. Other stand-ins read host settings here too.</summary>
        public static readonly Dictionary<string, string> HostAnswers = new Dictionary<string, string>();

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args) => Print(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Answer<T>(methodName);
        }

        /// <summary>A field of the Java class; an AndroidJavaObject field is an object whose class name is "&lt;class&gt;.&lt;field&gt;" (e.g. "com.unity3d.player.UnityPlayer.currentActivity").</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            return Answer<T>(fieldName);
        }

        static void Print(string methodName, object[] args)
        {
            var parts = new List<string>();
            if (args != null)
            {
                foreach (var a in args)
                {
                    var jo = a as AndroidJavaObject;
                    if (jo != null) parts.Add(jo.m_ClassName);
                    else if (a == null) parts.Add("null");
                    else if (a is bool) parts.Add((bool)a ? "true" : "false");
                    else if (a is string[]) parts.Add("[" + string.Join(", ", (string[])a) + "]");
                    else if (a is IFormattable) parts.Add(((IFormattable)a).ToString(null, CultureInfo.InvariantCulture));
                    else parts.Add(a.ToString());
                }
            }
            Debug.Write("[host] " + methodName + "(" + string.Join(", ", parts) + ")");
        }

        static T Answer<T>(string methodName)
        {
            string text;
            if (methodName == null || !HostAnswers.TryGetValue(methodName, out text) || text == null) return default(T);
            var type = typeof(T);
            try
            {
                if (type == typeof(string)) return (T)(object)text;
                var s = text.Trim();
                if (type == typeof(bool))
                {
                    if (s == "1") return (T)(object)true;
                    if (s == "0") return (T)(object)false;
                    return (T)(object)bool.Parse(s);
                }
                if (type == typeof(int)) return (T)(object)(int)double.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(long)) return (T)(object)(long)double.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(float)) return (T)(object)float.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(double)) return (T)(object)double.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(s);
            }
            catch (FormatException)
            {
                Debug.LogWarning("[host] answer for " + methodName + " is not a " + type.Name + ": " + text);
            }
            return default(T);
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
