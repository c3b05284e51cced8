// Stand-in for UnityEngine's PlayerPrefs (Unity is not available here): key/value settings kept in a JSON file in the data folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_LoadedFrom;

        // Date-like strings stay as written.
        private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.json");

        // Loaded on first use (and again if the host points the data folder elsewhere).
        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null || s_LoadedFrom != FilePath)
                {
                    s_LoadedFrom = FilePath;
                    s_Values = File.Exists(s_LoadedFrom)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(s_LoadedFrom), s_Settings) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
