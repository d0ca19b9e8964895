using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Libs.Utils
{
    /// <summary>
    /// Reads JSON text into plain objects for the reply parsers: an object becomes a
    /// Dictionary&lt;string, object&gt; (a repeated key keeps its last value), an array a
    /// List&lt;object&gt;, a string a string, a whole number a long (a double if it does not fit),
    /// any other number a double, true/false a bool and null null. The parsers read the values with
    /// casts, Convert.ToXxx and ToString, which all work on these types.
    /// </summary>
    public static class MiniJson
    {
        /// <summary>
        /// Returns null for a null, empty or malformed text.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    {
                        Dictionary<string, object> table = new Dictionary<string, object>();
                        foreach (JsonProperty property in element.EnumerateObject())
                        {
                            table[property.Name] = ToObject(property.Value);
                        }
                        return table;
                    }
                case JsonValueKind.Array:
                    {
                        List<object> array = new List<object>();
                        foreach (JsonElement item in element.EnumerateArray())
                        {
                            array.Add(ToObject(item));
                        }
                        return array;
                    }
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    {
                        // TryGetInt64 fails on a fraction or an exponent, and on a whole number
                        // too large for a long.
                        long whole;
                        if (element.TryGetInt64(out whole))
                        {
                            return whole;
                        }
                        return double.Parse(element.GetRawText(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
