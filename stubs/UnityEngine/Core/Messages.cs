// Stand-in for Unity's script messages (Unity is not available here): Awake, Update, OnGUI, OnMouseDown, ... found by name on the script's runtime type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The lifecycle methods a component's type declares (any access level, base classes too), bound to one instance.
    internal sealed class MessageSet
    {
        public Action Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy;

        public static MessageSet For(Component c)
        {
            var t = c.GetType();
            return new MessageSet
            {
                Awake = Bind(c, Messages.Find(t, "Awake", 0)),
                OnEnable = Bind(c, Messages.Find(t, "OnEnable", 0)),
                Start = Bind(c, Messages.Find(t, "Start", 0)),
                Update = Bind(c, Messages.Find(t, "Update", 0)),
                LateUpdate = Bind(c, Messages.Find(t, "LateUpdate", 0)),
                OnGUI = Bind(c, Messages.Find(t, "OnGUI", 0)),
                OnDisable = Bind(c, Messages.Find(t, "OnDisable", 0)),
                OnDestroy = Bind(c, Messages.Find(t, "OnDestroy", 0)),
            };
        }

        private static Action Bind(Component c, MethodInfo m)
        {
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), c, m);
            // e.g. IEnumerator Start(): runs as a coroutine.
            return () =>
            {
                var result = Messages.Invoke(m, c, null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            };
        }
    }

    internal static class Messages
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name taking at most maxParams parameters.
        public static MethodInfo Find(Type type, string name, int maxParams)
        {
            var key = (type, name, maxParams);
            if (s_Cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(All))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParams)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Cache[key] = found;
            return found;
        }

        public static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        // SendMessage to one component: true if it has the method (its exceptions are logged, as Unity does).
        public static bool Send(Component c, string methodName, object value)
        {
            if (!(c is MonoBehaviour)) return false;
            var m = Find(c.GetType(), methodName, 1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            Engine.Guard(() => Invoke(m, c, args));
            return true;
        }
    }
}
