// Stand-in for Unity's PlayerPrefs and Resources, not Unity's code: the prefs are kept in a file in the
// program's folder, so that they last from one run to the next as on a device, and Resources.Load reads
// path + ".json" from the Resources folder beside the program; the file names its ScriptableObject class
// under "class" and holds its fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(prefs[key], CultureInfo.InvariantCulture) : 0f; }

        public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string key) { return HasKey(key) ? prefs[key] : ""; }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Resources
    {
        public static ScriptableObject Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
            string className = json.RootElement.GetProperty("class").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
            return (ScriptableObject)json.RootElement.Deserialize(type, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
