// Stand-in for UnityEngine's Object (Unity is not available here): Unity's null rule for destroyed objects, names, Instantiate and Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        // Loaded by Resources (a prefab and everything in it, a text asset, placeholder art): Destroy refuses it, as Unity does.
        internal bool m_IsPersistent;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) { m_Name = value; }

        // A destroyed object compares equal to null, as in Unity.
        private static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other)
        {
            if (other == null) return m_Destroyed;
            return other is Object o && this == o;
        }

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false);

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || RefuseAsset(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj) || RefuseAsset(obj)) return;
            Engine.DestroyNow(obj);
        }

        private static bool RefuseAsset(Object obj)
        {
            if (!obj.m_IsPersistent) return false;
            Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ").");
            return true;
        }

        // There is a single scene and it is never unloaded, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }
    }
}
