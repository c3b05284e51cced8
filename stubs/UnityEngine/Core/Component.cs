// Stand-in for UnityEngine's Component and Behaviour (Unity is not available here): a part of a GameObject, with its enabled flag.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        // Lifecycle state kept by the player loop.
        internal bool m_Awoken;
        internal bool m_Enabled;   // OnEnable has run and OnDisable has not
        internal bool m_Started;
        internal MessageSet m_Messages;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject.m_Transform;

        internal override string GetName() => m_GameObject.name;
        internal override void SetName(string value) { m_GameObject.name = value; }

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        // Whether the component counts as enabled for its messages (Behaviours have a switch; other components are always on).
        internal virtual bool IsSwitchedOn => true;
    }

    public class Behaviour : Component
    {
        private bool m_EnabledSelf = true;

        public bool enabled
        {
            get => m_EnabledSelf;
            set
            {
                if (m_EnabledSelf == value) return;
                m_EnabledSelf = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy) Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => m_EnabledSelf && m_GameObject != null && m_GameObject.activeInHierarchy;

        internal override bool IsSwitchedOn => m_EnabledSelf;

        internal void SetEnabledQuiet(bool value) { m_EnabledSelf = value; }
    }
}
