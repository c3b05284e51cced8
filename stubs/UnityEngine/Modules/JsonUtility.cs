// Stand-in for UnityEngine's JsonUtility (Unity is not available here): Unity's serialization rules, written with Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        // Public fields and [SerializeField] ones (not properties, not [NonSerialized]) of Unity-serializable types, base class first.
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return ToToken(obj, obj.GetType(), 0).ToString(Formatting.None);
        }

        // Unity writes a null string as "", a null array or list as [], and a null [Serializable] class as a default one.
        private static JToken ToToken(object value, Type type, int depth)
        {
            if (type == typeof(string)) return new JValue((string)value ?? "");
            if (type.IsEnum) return new JValue(Convert.ToInt64(value));
            if (type.IsPrimitive) return new JValue(value);
            Type elem = Serial.ElementType(type);
            if (elem != null)
            {
                var arr = new JArray();
                if (value != null)
                    foreach (var item in (IList)value) arr.Add(ToToken(item, elem, depth + 1));
                return arr;
            }
            var o = new JObject();
            if (value == null)
            {
                if (depth >= MaxDepth || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    return o;
                value = Activator.CreateInstance(type, true);
            }
            foreach (var f in SerializedFields(type)) o[f.Name] = ToToken(f.GetValue(value), f.FieldType, depth + 1);
            return o;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerializedField(f)) yield return f;
        }

        private static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        // Primitives, strings, enums, Unity's value types, [Serializable] classes and structs, and arrays/Lists of those (not nested).
        // References to Unity objects (written as instance ids by Unity) are left out here.
        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return true;
            if (typeof(Object).IsAssignableFrom(t)) return false;
            var e = Serial.ElementType(t);
            if (e != null) return (!t.IsArray || t.GetArrayRank() == 1) && IsElementType(e);
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsElementType(Type t) => Serial.ElementType(t) == null && IsSerializableType(t);
    }
}
