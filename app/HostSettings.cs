// The Android host's settings: the answers of its value-returning Java methods, read from a JSON
// object into AndroidJavaObject.HostAnswers (keyed by Java method name). A string value is the
// answer's text; any other value (number, true/false, object) is given as its JSON text, so the
// login answer can be written as the object it stands for.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace VeltaTia.App
{
    public static class HostSettings
    {
        public static void Load(string file)
        {
            Dictionary<string, string> answers = Parse(File.ReadAllText(file));
            AndroidJavaObject.HostAnswers.Clear();
            foreach (KeyValuePair<string, string> answer in answers)
            {
                AndroidJavaObject.HostAnswers[answer.Key] = answer.Value;
            }
        }

        public static Dictionary<string, string> Parse(string json)
        {
            Dictionary<string, string> answers = new Dictionary<string, string>();
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    answers[property.Name] = property.Value.ValueKind == JsonValueKind.String
                        ? property.Value.GetString()
                        : property.Value.GetRawText();
                }
            }
            return answers;
        }
    }
}
