// Stand-in for Unity's prefab assets (Unity is not available here): builds a prefab from its JSON file (see DESIGN.md "Prefab files").
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private static readonly string[] s_ShortNamespaces = { "UnityEngine", "UnityEngine.UI", "TMPro", "UnityEngine.EventSystems" };
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        private sealed class Context
        {
            public string Path;
            public GameObject Root;
            public readonly List<(object Target, JObject Entry)> Members = new List<(object, JObject)>();
        }

        // onBuilt gets the tree before its values are set, so a prefab can refer to itself.
        public static GameObject Load(string path, string file, Action<GameObject> onBuilt)
        {
            var ctx = new Context { Path = path };
            var json = JObject.Parse(File.ReadAllText(file));
            ctx.Root = Build(json, null, ctx);
            onBuilt(ctx.Root);
            // Serialized values are set once the whole tree exists, so "@path" finds any object in it.
            foreach (var (target, entry) in ctx.Members)
            {
                foreach (var prop in entry.Properties())
                {
                    if (prop.Name == "type") continue;
                    if (prop.Name == "enabled" && target is Behaviour b)
                    {
                        b.SetEnabledQuiet((bool)prop.Value);
                        continue;
                    }
                    SetMember(target, prop.Name, prop.Value, ctx);
                }
            }
            return ctx.Root;
        }

        private static GameObject Build(JObject node, GameObject parent, Context ctx)
        {
            var go = new GameObject((string)node["name"] ?? "GameObject", true) { m_IsPersistent = true };
            if (node["active"] != null) go.SetActiveQuiet((bool)node["active"]);
            if (parent != null)
            {
                go.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(go.transform);
            }
            if (node["components"] is JArray components)
            {
                foreach (JObject entry in components)
                {
                    string typeName = (string)entry["type"];
                    var type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        // An entry whose type is unknown is logged and dropped, so the object has
                        // no component in its place; Unity instead keeps an empty missing-script
                        // slot on the object, which GetComponents reports as null.
                        Debug.LogError("Prefab " + ctx.Path + ": unknown component type '" + typeName + "'");
                        continue;
                    }
                    Component c;
                    if (type == typeof(RectTransform)) c = Transform.MakeRect(go);
                    else if (typeof(Transform).IsAssignableFrom(type)) c = go.transform;
                    else
                    {
                        c = (Component)Serial.New(type);
                        go.AttachNew(c);
                        Serial.FillDefaults(c);
                    }
                    c.m_IsPersistent = true;
                    ctx.Members.Add((c, entry));
                }
            }
            go.transform.m_IsPersistent = true;
            if (node["children"] is JArray children)
                foreach (JObject child in children) Build(child, go, ctx);
            return go;
        }

        // A full type name from any loaded assembly, or the short name of a Unity, UI or TextMeshPro type.
        private static Type FindType(string name)
        {
            if (name == null) return null;
            if (s_Types.TryGetValue(name, out var found)) return found;
            found = FromAnyAssembly(name);
            foreach (var ns in s_ShortNamespaces)
            {
                if (found != null) break;
                found = FromAnyAssembly(ns + "." + name);
            }
            s_Types[name] = found;
            return found;
        }

        private static Type FromAnyAssembly(string fullName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var found = asm.GetType(fullName);
                if (found != null) return found;
            }
            return null;
        }

        // A serialized field of that name, or else a settable property (Unity's own components show properties in the inspector).
        private static void SetMember(object target, string name, JToken value, Context ctx)
        {
            var type = target.GetType();
            foreach (var f in Serial.Fields(type))
            {
                // Only the field's current name is matched here, so a [FormerlySerializedAs] old
                // name, which Unity maps onto the field, finds nothing. Data with no matching
                // member, which Unity drops silently, is logged below.
                if (f.Name != name) continue;
                f.SetValue(target, Convert(value, f.FieldType, ctx));
                return;
            }
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, ctx));
                    return;
                }
            }
            Debug.LogWarning("Prefab " + ctx.Path + ": " + type.Name + " has no serialized field '" + name + "'");
        }

        private static object Convert(JToken value, Type type, Context ctx)
        {
            if (value.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum)
                return value.Type == JTokenType.String ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, (long)value);
            if (typeof(Object).IsAssignableFrom(type) || type.IsInterface) return Reference((string)value, type, ctx);
            var element = Serial.ElementType(type);
            if (element != null && value is JArray items)
            {
                var list = new List<object>();
                foreach (var item in items) list.Add(Convert(item, element, ctx));
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, list.Count);
                    for (int i = 0; i < list.Count; i++) array.SetValue(list[i], i);
                    return array;
                }
                var result = (IList)Activator.CreateInstance(type);
                foreach (var item in list) result.Add(item);
                return result;
            }
            if (value is JObject obj && type != typeof(string))
            {
                var instance = Serial.New(type);
                if (!type.IsValueType) Serial.FillDefaults(instance);
                foreach (var prop in obj.Properties()) SetMember(instance, prop.Name, prop.Value, ctx);
                return instance;
            }
            return value.ToObject(type);
        }

        // "@path" (inside this prefab), "asset:X" (Resources.Load of the field's type), "prefab:X" (another prefab).
        private static object Reference(string text, Type type, Context ctx)
        {
            if (text.StartsWith("@"))
            {
                string path = text.Substring(1);
                var t = path.Length == 0 ? ctx.Root.transform : ctx.Root.transform.Find(path);
                if (t == null)
                {
                    Debug.LogWarning("Prefab " + ctx.Path + ": no object at '" + text + "'");
                    return null;
                }
                return Pick(t.gameObject, type);
            }
            if (text.StartsWith("asset:")) return Resources.Load(text.Substring(6), type.IsInterface ? typeof(Object) : type);
            if (text.StartsWith("prefab:"))
            {
                var go = Resources.Load<GameObject>(text.Substring(7));
                return go == null ? null : Pick(go, type);
            }
            Debug.LogWarning("Prefab " + ctx.Path + ": cannot read reference '" + text + "'");
            return null;
        }

        // The field's type picks the object itself, its transform or one of its components.
        private static object Pick(GameObject go, Type type) => type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
    }
}
