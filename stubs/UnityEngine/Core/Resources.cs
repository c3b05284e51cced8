// Stand-in for UnityEngine's Resources and TextAsset (Unity is not available here): prefab files, text files and placeholder art from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = LoadPrefab(path);
                if (go == null || type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(Object))
                return (Object)LoadPrefab(path) ?? LoadText(path);
            if (type == typeof(TextAsset)) return LoadText(path);
            // Any other concrete type gets a placeholder even when no file exists, whereas Unity
            // returns null for a missing asset.
            return Placeholder(path, type);
        }

        // <path>.prefab, built once as an inactive asset.
        private static GameObject LoadPrefab(string path)
        {
            if (s_Prefabs.TryGetValue(path, out var go)) return go;
            string file = Path.Combine(Engine.ResourcesPath, path + ".prefab");
            s_Prefabs[path] = null;
            return File.Exists(file) ? PrefabLoader.Load(path, file, built => s_Prefabs[path] = built) : null;
        }

        // <path>.<any extension> but .prefab.
        private static TextAsset LoadText(string path) => (TextAsset)Cached(path, typeof(TextAsset), () =>
        {
            string dir = Path.Combine(Engine.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name && Path.GetExtension(f) != ".prefab").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault()
                : null;
            return file == null ? null : new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file), m_IsPersistent = true };
        });

        // Art is not loaded: a blank object of the asked type, named after its path.
        private static Object Placeholder(string path, Type type) => Cached(path, type, () =>
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            asset.m_IsPersistent = true;
            return asset;
        });

        // Each (path, type) is loaded once; a missing one stays null.
        private static Object Cached(string path, Type type, Func<Object> load)
        {
            var key = (path, type);
            if (!s_Assets.TryGetValue(key, out var asset))
            {
                asset = load();
                s_Assets[key] = asset;
            }
            return asset;
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];

        public byte[] bytes => m_Bytes;

        public string text
        {
            get
            {
                using var reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true);
                return reader.ReadToEnd();
            }
        }
    }
}
