// Stand-in for Firebase Realtime Database (Firebase SDK is not available here): one JSON tree kept in a file in the data folder, saved on each write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
    // The database is one JSON tree, "firebase_database.json" in Engine.DataPath; a reference's path
    // ("users/{uid}") is the chain of keys to its node.
    public class FirebaseDatabase
    {
        private JObject m_root;
        private string m_loadedFile;

        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(this, SplitPath(path));
        }

        internal static string[] SplitPath(string path)
        {
            // Keys may hold any characters here, unlike Firebase, which rejects path segments that
            // contain '.', '#', '$', '[' or ']'.
            return (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        internal JToken Read(string[] keys)
        {
            JToken node = Root();
            foreach (string key in keys)
            {
                JObject parent = node as JObject;
                node = parent == null ? null : parent[key];
                if (node == null)
                {
                    return null;
                }
            }
            return node.DeepClone();
        }

        // A null value or an empty object removes the node, as in Firebase, where empty nodes do not exist.
        internal void Write(string[] keys, JToken value)
        {
            JObject root = Root();
            bool remove = value == null || value.Type == JTokenType.Null || (value is JObject && !((JObject)value).HasValues);
            if (keys.Length == 0)
            {
                m_root = remove ? new JObject() : (value as JObject ?? new JObject());
            }
            else
            {
                JObject parent = root;
                for (int i = 0; i < keys.Length - 1; i++)
                {
                    JObject child = parent[keys[i]] as JObject;
                    if (child == null)
                    {
                        if (remove)
                        {
                            parent = null;
                            break;
                        }
                        child = new JObject();
                        parent[keys[i]] = child;
                    }
                    parent = child;
                }
                if (parent != null)
                {
                    if (remove)
                    {
                        parent.Remove(keys[keys.Length - 1]);
                    }
                    else
                    {
                        parent[keys[keys.Length - 1]] = value;
                    }
                }
            }
            string file = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, m_root.ToString(Formatting.Indented));
        }

        // Reads the file once per data folder.
        private JObject Root()
        {
            string file = FilePath();
            if (file != m_loadedFile)
            {
                m_loadedFile = file;
                m_root = File.Exists(file) ? (ParseJson(File.ReadAllText(file)) as JObject) : null;
                if (m_root == null)
                {
                    m_root = new JObject();
                }
            }
            return m_root;
        }

        private static string FilePath()
        {
            return Path.Combine(Engine.DataPath, "firebase_database.json");
        }

        // Strings stay strings (no date conversion), so raw JSON reads back as it was written.
        internal static JToken ParseJson(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                return JToken.ReadFrom(reader);
            }
        }
    }

    public class DatabaseReference
    {
        private readonly FirebaseDatabase m_database;
        private readonly string[] m_keys;

        internal DatabaseReference(FirebaseDatabase database, string[] keys)
        {
            m_database = database;
            m_keys = keys;
        }

        public DatabaseReference Child(string pathString)
        {
            List<string> keys = new List<string>(m_keys);
            keys.AddRange(FirebaseDatabase.SplitPath(pathString));
            return new DatabaseReference(m_database, keys.ToArray());
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            m_database.Write(m_keys, jsonValue == null ? null : FirebaseDatabase.ParseJson(jsonValue));
            // The file is already written when this task is returned, and the task is already
            // complete; in Firebase the task completes only once the server confirms the write.
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            // The tree is read at once, and the result comes back in a task that is already
            // complete, unlike Firebase, which fetches from the server or its cache.
            return Task.FromResult(new DataSnapshot(m_database.Read(m_keys)));
        }
    }

    public class DataSnapshot
    {
        private readonly JToken m_value;

        internal DataSnapshot(JToken value)
        {
            m_value = value;
        }

        // Null when the node does not exist.
        public string GetRawJsonValue()
        {
            return m_value == null ? null : m_value.ToString(Formatting.None);
        }
    }
}
