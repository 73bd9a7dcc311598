// Stand-in for Unity's PlayerPrefs: kept in the JSON file that PLAYERPREFS names (default
// playerprefs.json in the working directory), read by Load at start and written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json"; } }

        public static void Load()
        {
            prefs.Clear();
            if (!File.Exists(file)) return;
            foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
            {
                prefs[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            }
        }

        static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }

        /// <summary>
        /// Writes the file on every change, where Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            prefs[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) ? value as string : "";
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }
    }
}
