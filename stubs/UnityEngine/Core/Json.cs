// Stand-in for the Unity engine: JsonUtility (public and [SerializeField] fields; nested objects, arrays and List<T>).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public partial class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// This method is internal in this stub, whereas Unity's JsonUtility exposes
        /// FromJson(string, Type) publicly.
        /// </summary>
        internal static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var obj = CreateInstance(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        /// <summary>
        /// This method is internal here, unlike Unity's public JsonUtility.FromJsonOverwrite, so
        /// code outside this assembly cannot call it.
        /// </summary>
        internal static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                Fill(objectToOverwrite, doc.RootElement);
            }
        }

        #region Reading

        static object CreateInstance(Type type)
        {
            if (type == typeof(string)) return "";
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : (type.IsValueType ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var seen = new HashSet<string>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!seen.Add(f.Name)) continue;
                    yield return f;
                }
            }
        }

        static void Fill(object target, JsonElement element)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                JsonElement value;
                if (!element.TryGetProperty(f.Name, out value)) continue;
                object current = f.GetValue(target);
                object converted;
                if (TryConvert(value, f.FieldType, current, out converted)) f.SetValue(target, converted);
            }
        }

        static bool TryConvert(JsonElement e, Type type, object current, out object result)
        {
            result = null;
            try
            {
                if (type == typeof(string))
                {
                    switch (e.ValueKind)
                    {
                        case JsonValueKind.String: result = e.GetString(); return true;
                        case JsonValueKind.Null: return false;
                        case JsonValueKind.Number:
                        case JsonValueKind.True:
                        case JsonValueKind.False: result = e.GetRawText(); return true;
                        default: return false;
                    }
                }
                if (type.IsEnum)
                {
                    if (e.ValueKind == JsonValueKind.Number) { result = Enum.ToObject(type, e.GetInt64()); return true; }
                    if (e.ValueKind == JsonValueKind.String) { result = Enum.Parse(type, e.GetString(), true); return true; }
                    return false;
                }
                if (type == typeof(bool))
                {
                    if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False) { result = e.GetBoolean(); return true; }
                    if (e.ValueKind == JsonValueKind.Number) { result = e.GetDouble() != 0; return true; }
                    if (e.ValueKind == JsonValueKind.String) { bool b; if (bool.TryParse(e.GetString(), out b)) { result = b; return true; } }
                    return false;
                }
                if (type.IsPrimitive || type == typeof(decimal))
                {
                    double d;
                    if (e.ValueKind == JsonValueKind.Number) d = e.GetDouble();
                    else if (e.ValueKind == JsonValueKind.String && double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) { }
                    else if (e.ValueKind == JsonValueKind.True) d = 1;
                    else if (e.ValueKind == JsonValueKind.False) d = 0;
                    else return false;
                    if (type == typeof(long) && e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out var l)) { result = l; return true; }
                    if (type == typeof(int) || type == typeof(short) || type == typeof(byte) || type == typeof(long) || type == typeof(uint) || type == typeof(ulong) || type == typeof(sbyte) || type == typeof(ushort))
                        d = Math.Truncate(d);
                    result = Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
                    return true;
                }
                if (type.IsArray)
                {
                    if (e.ValueKind != JsonValueKind.Array) return false;
                    var et = type.GetElementType();
                    var items = new List<object>();
                    foreach (var item in e.EnumerateArray())
                    {
                        object v;
                        items.Add(TryConvert(item, et, null, out v) ? v : Default(et));
                    }
                    var arr = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    result = arr;
                    return true;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (e.ValueKind != JsonValueKind.Array) return false;
                    var et = type.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in e.EnumerateArray())
                    {
                        object v;
                        list.Add(TryConvert(item, et, null, out v) ? v : Default(et));
                    }
                    result = list;
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(type)) return false;
                // Any plain class or struct is filled from a nested JSON object here, with no
                // check for [Serializable], unlike Unity, which only serializes nested custom
                // types marked [Serializable].
                if (e.ValueKind == JsonValueKind.Object)
                {
                    var obj = current ?? CreateInstance(type);
                    Fill(obj, e);
                    result = obj;
                    return true;
                }
                return false;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidOperationException || ex is ArgumentException)
            {
                return false;
            }
        }

        static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : (t == typeof(string) ? "" : null);

        #endregion
    }
}
