// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): typed listener lists with AddListener, AddOnce, RemoveListener and Dispatch.
using System;

namespace strange.extensions.signal.impl
{
    internal static class SignalListeners
    {
        // A callback already in the list is not added again (StrangeIoC's AddUnique).
        internal static T AddUnique<T>(T list, T callback) where T : Delegate
        {
            if (list != null && Array.IndexOf(list.GetInvocationList(), callback) >= 0)
            {
                return list;
            }
            return (T)Delegate.Combine(list, callback);
        }

        internal static T Remove<T>(T list, T callback) where T : Delegate
        {
            return (T)Delegate.Remove(list, callback);
        }
    }

    // Delegates are immutable, so listeners added or removed while a dispatch runs take effect from the next
    // dispatch. Once-listeners fire after the regular ones and are removed as they fire.
    public class Signal
    {
        private Action m_listener;
        private Action m_onceListener;

        public void AddListener(Action callback) { m_listener = SignalListeners.AddUnique(m_listener, callback); }
        public void AddOnce(Action callback) { m_onceListener = SignalListeners.AddUnique(m_onceListener, callback); }
        public void RemoveListener(Action callback)
        {
            m_listener = SignalListeners.Remove(m_listener, callback);
            m_onceListener = SignalListeners.Remove(m_onceListener, callback);
        }
        public void RemoveAllListeners() { m_listener = null; m_onceListener = null; }
        public void RemoveListenerAll() { RemoveAllListeners(); }

        public void Dispatch()
        {
            Action listener = m_listener;
            if (listener != null) listener();
            Action once = m_onceListener;
            m_onceListener = null;
            if (once != null) once();
        }
    }

    public class Signal<T>
    {
        private Action<T> m_listener;
        private Action<T> m_onceListener;

        public void AddListener(Action<T> callback) { m_listener = SignalListeners.AddUnique(m_listener, callback); }
        public void AddOnce(Action<T> callback) { m_onceListener = SignalListeners.AddUnique(m_onceListener, callback); }
        public void RemoveListener(Action<T> callback)
        {
            m_listener = SignalListeners.Remove(m_listener, callback);
            m_onceListener = SignalListeners.Remove(m_onceListener, callback);
        }
        public void RemoveAllListeners() { m_listener = null; m_onceListener = null; }
        public void RemoveListenerAll() { RemoveAllListeners(); }

        public void Dispatch(T type1)
        {
            Action<T> listener = m_listener;
            if (listener != null) listener(type1);
            Action<T> once = m_onceListener;
            m_onceListener = null;
            if (once != null) once(type1);
        }
    }

    public class Signal<T, U>
    {
        private Action<T, U> m_listener;
        private Action<T, U> m_onceListener;

        public void AddListener(Action<T, U> callback) { m_listener = SignalListeners.AddUnique(m_listener, callback); }
        public void AddOnce(Action<T, U> callback) { m_onceListener = SignalListeners.AddUnique(m_onceListener, callback); }
        public void RemoveListener(Action<T, U> callback)
        {
            m_listener = SignalListeners.Remove(m_listener, callback);
            m_onceListener = SignalListeners.Remove(m_onceListener, callback);
        }
        public void RemoveAllListeners() { m_listener = null; m_onceListener = null; }
        public void RemoveListenerAll() { RemoveAllListeners(); }

        public void Dispatch(T type1, U type2)
        {
            Action<T, U> listener = m_listener;
            if (listener != null) listener(type1, type2);
            Action<T, U> once = m_onceListener;
            m_onceListener = null;
            if (once != null) once(type1, type2);
        }
    }

    public class Signal<T, U, V>
    {
        private Action<T, U, V> m_listener;
        private Action<T, U, V> m_onceListener;

        public void AddListener(Action<T, U, V> callback) { m_listener = SignalListeners.AddUnique(m_listener, callback); }
        public void AddOnce(Action<T, U, V> callback) { m_onceListener = SignalListeners.AddUnique(m_onceListener, callback); }
        public void RemoveListener(Action<T, U, V> callback)
        {
            m_listener = SignalListeners.Remove(m_listener, callback);
            m_onceListener = SignalListeners.Remove(m_onceListener, callback);
        }
        public void RemoveAllListeners() { m_listener = null; m_onceListener = null; }
        public void RemoveListenerAll() { RemoveAllListeners(); }

        public void Dispatch(T type1, U type2, V type3)
        {
            Action<T, U, V> listener = m_listener;
            if (listener != null) listener(type1, type2, type3);
            Action<T, U, V> once = m_onceListener;
            m_onceListener = null;
            if (once != null) once(type1, type2, type3);
        }
    }
}
