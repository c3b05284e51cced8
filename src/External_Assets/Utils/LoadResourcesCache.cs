using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Loads each Resources asset once and keeps it; LoadAndInit makes a new copy of a cached
    /// prefab each call. Created on first use of Instance.
    /// </summary>
    public class LoadResourcesCache
    {
        private static LoadResourcesCache m_Instance;

        public static LoadResourcesCache Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new LoadResourcesCache();
                }
                return m_Instance;
            }
        }

        private readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();

        /// <summary>
        /// The asset at path (cached), or null when there is none.
        /// </summary>
        public T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!m_Cache.TryGetValue(path, out asset) || asset == null || !(asset is T))
            {
                asset = Resources.Load<T>(path);
                if (asset != null)
                {
                    m_Cache[path] = asset;
                }
            }
            return asset as T;
        }

        /// <summary>
        /// A new copy of the prefab at path: the GameObject itself, or its component of type T.
        /// Null when there is no such prefab.
        /// </summary>
        public T LoadAndInit<T>(string path) where T : Object
        {
            GameObject prefab = Load<GameObject>(path);
            if (prefab == null)
            {
                return null;
            }

            GameObject copy = Object.Instantiate(prefab);
            if (typeof(T) == typeof(GameObject))
            {
                return copy as T;
            }
            return copy.GetComponent(typeof(T)) as T;
        }
    }
}
