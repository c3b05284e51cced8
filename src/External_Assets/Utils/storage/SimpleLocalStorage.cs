using Newtonsoft.Json;
using UnityEngine;

namespace Assets.External_Assets.Utils.storage
{
    /// <summary>
    /// Keeps objects as JSON strings in PlayerPrefs, one key each.
    /// </summary>
    public static class SimpleLocalStorage
    {
        /// <summary>
        /// The object saved under key, or null (default) when nothing is saved.
        /// </summary>
        public static T Get<T>(string key)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
        }

        public static void Set(string key, object value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
            PlayerPrefs.Save();
        }
    }
}
