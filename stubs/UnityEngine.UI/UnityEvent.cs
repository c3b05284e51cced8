// Stand-in for UnityEngine.Events' UnityAction/UnityEvent (Unity is not available here): runtime listener lists.
// Serialized names accepted: none (runtime listeners only; Unity does not serialize them either).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added at run time are not serialized, so a copied event starts without them, as in Unity.
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_Calls;

        protected List<Delegate> Calls => m_Calls ??= new List<Delegate>();

        protected void AddCall(Delegate call) { Calls.Add(call); }

        // Removes every registration of the same target and method.
        protected void RemoveCall(Delegate call) { Calls.RemoveAll(c => Equals(c, call)); }

        public void RemoveAllListeners() { Calls.Clear(); }

        // Listeners added or removed while invoking take effect from the next Invoke.
        protected Delegate[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }

        public void Invoke()
        {
            foreach (var call in Snapshot()) ((UnityAction)call)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in Snapshot()) ((UnityAction<T0>)call)(arg0);
        }
    }
}
