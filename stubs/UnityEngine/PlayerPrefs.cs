// Stand-in for UnityEngine.PlayerPrefs (Unity is not rebuilt): kept in one JSON file (StandIn.Settings.PrefsPath).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    string path = Settings.PrefsPath;
                    if (File.Exists(path))
                    {
                        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                        {
                            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                            {
                                int i;
                                _values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                                    : p.Value.TryGetInt32(out i) ? (object)i : (float)p.Value.GetDouble();
                            }
                        }
                    }
                }
                return _values;
            }
        }

        // The engine's reset: the file is read again on the next use.
        internal static void Unload()
        {
            _values = null;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && (v is float || v is int) ? System.Convert.ToSingle(v) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every Set, DeleteKey and DeleteAll rewrites the whole JSON file at once, whereas
            // Unity keeps changes in memory until Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            string path = Settings.PrefsPath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }
}
