// Stand-in for UnityEngine's GameObject (Unity is not available here): object tree, components and their lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        private bool m_ActiveSelf = true;
        private string m_Tag = "Untagged";
        private string m_GoName;

        // Part of a Resources asset (a loaded prefab) or a copy under construction: never awake, never a scene root.
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components)
            {
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    if (type == typeof(RectTransform)) Transform.MakeRect(this);
                }
                else AddComponent(type);
            }
        }

        internal GameObject(string name, bool asset)
        {
            m_GoName = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            AttachNew(m_Transform);
            if (!asset) Engine.AddRoot(this);
        }

        internal override string GetName() => m_GoName;
        internal override void SetName(string value) { m_GoName = value; }

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        public string tag
        {
            get => m_Tag;
            // Any string is stored, defined or not, whereas Unity throws when a tag that is not
            // defined is assigned.
            set => m_Tag = value;
        }

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => m_ActiveSelf && !m_IsAsset && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        // Active along the parent chain, not counting the asset flag (what GetComponentsInChildren looks at).
        internal bool ActiveIgnoringAsset => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.ActiveIgnoringAsset);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, was);
        }

        internal void SetActiveQuiet(bool value) { m_ActiveSelf = value; }

        internal void AttachNew(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform)) return Transform.MakeRect(this);
            if (typeof(Transform).IsAssignableFrom(componentType)) return null;
            AddRequired(componentType);
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachNew(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        // [RequireComponent]: what the new component needs is added first (a RectTransform replaces the Transform).
        private void AddRequired(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only m_Type0 of each attribute is read here, whereas Unity's RequireComponent
                // can name up to three types and adds each one that is missing.
                var t = req.m_Type0;
                if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
            }
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, false, list, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !go.ActiveIgnoringAsset) return false;
            foreach (var c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    list.Add(t);
                    if (firstOnly) return true;
                }
            }
            foreach (var child in go.m_Transform.m_Children)
                if (Collect(child.gameObject, includeInactive, list, firstOnly) && firstOnly) return true;
            return false;
        }

        // Calls the method on every script of this object (disabled ones too, as Unity does).
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (Messages.Send(c, methodName, null)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
