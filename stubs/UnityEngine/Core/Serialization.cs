// Stand-in for Unity's serialization rules (Unity is not available here): which fields a prefab sets and Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serial
    {
        private const int MaxDepth = 10;
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly s_StandIns = typeof(Object).Assembly;

        // The engine's own object-model types keep their state themselves (copied explicitly).
        private static bool IsCoreType(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);

        // Serialized fields, base classes included: public or [SerializeField] (for the stand-ins of Unity's own
        // components, any field), not [NonSerialized], of a type Unity serializes.
        public static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    bool declared = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == s_StandIns;
                    if (declared && IsSerializable(f.FieldType)) list.Add(f);
                }
            }
            cached = list.ToArray();
            s_Fields[type] = cached;
            return cached;
        }

        private static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        public static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;

        public static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            var e = ElementType(t);
            if (e != null) return (!t.IsArray || t.GetArrayRank() == 1) && ElementType(e) == null && IsSerializable(e);
            return IsSerializableClass(t);
        }

        // A [Serializable] class of the game or the stand-ins (.NET's own collections such as Dictionary are not serialized by Unity).
        private static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        public static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        // What Unity's deserialization leaves in a serialized field that holds null: "" for strings, empty lists and
        // arrays, a fresh instance of a [Serializable] class.
        public static object Default(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (IsSerializableClass(t) && depth < MaxDepth)
            {
                var o = New(t);
                FillDefaults(o, depth + 1);
                return o;
            }
            return null;
        }

        public static void FillDefaults(object target, int depth = 0)
        {
            foreach (var f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var d = Default(f.FieldType, depth);
                if (d != null) f.SetValue(target, d);
            }
        }

        // Instantiate's copy of a serialized value: references to objects inside the copied tree go to their copies.
        public static object Copy(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return Default(declared, depth);
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            if (depth >= MaxDepth) return null;
            if (value is Array array)
            {
                var e = t.GetElementType();
                var result = Array.CreateInstance(e, array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), e, map, depth + 1), i);
                return result;
            }
            if (IsList(t))
            {
                var e = t.GetGenericArguments()[0];
                var result = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) result.Add(Copy(item, e, map, depth + 1));
                return result;
            }
            if (!IsSerializableClass(t)) return null;
            var copy = New(t);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }

        public static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
        }
    }
}
