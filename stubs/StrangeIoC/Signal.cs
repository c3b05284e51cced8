// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): typed listener lists with AddListener, AddOnce, RemoveListener and Dispatch.
using System;

namespace strange.extensions.signal.impl
{
    // The listener lists every signal keeps, whatever its arguments. Delegates are immutable, so listeners added
    // or removed while a dispatch runs take effect from the next dispatch. Once-listeners fire after the regular
    // ones and are removed as they fire.
    public abstract class BaseSignal<TCallback> where TCallback : Delegate
    {
        private TCallback m_listener;
        private TCallback m_onceListener;

        public void AddListener(TCallback callback) { m_listener = AddUnique(m_listener, callback); }
        public void AddOnce(TCallback callback) { m_onceListener = AddUnique(m_onceListener, callback); }
        public void RemoveListener(TCallback callback)
        {
            m_listener = (TCallback)Delegate.Remove(m_listener, callback);
            m_onceListener = (TCallback)Delegate.Remove(m_onceListener, callback);
        }
        public void RemoveListenerAll() { m_listener = null; m_onceListener = null; }

        // The regular listeners, for a dispatch to call first.
        protected TCallback Listeners { get { return m_listener; } }

        // The once-listeners, for a dispatch to call next; they are removed.
        protected TCallback TakeOnceListeners()
        {
            TCallback once = m_onceListener;
            m_onceListener = null;
            return once;
        }

        // A callback already in the list is not added again (StrangeIoC's AddUnique).
        private static TCallback AddUnique(TCallback list, TCallback callback)
        {
            if (list != null && Array.IndexOf(list.GetInvocationList(), callback) >= 0)
            {
                return list;
            }
            return (TCallback)Delegate.Combine(list, callback);
        }
    }

    public class Signal : BaseSignal<Action>
    {
        public void Dispatch()
        {
            Listeners?.Invoke();
            TakeOnceListeners()?.Invoke();
        }
    }

    public class Signal<T> : BaseSignal<Action<T>>
    {
        public void Dispatch(T type1)
        {
            Listeners?.Invoke(type1);
            TakeOnceListeners()?.Invoke(type1);
        }
    }

    public class Signal<T, U> : BaseSignal<Action<T, U>>
    {
        public void Dispatch(T type1, U type2)
        {
            Listeners?.Invoke(type1, type2);
            TakeOnceListeners()?.Invoke(type1, type2);
        }
    }

    public class Signal<T, U, V> : BaseSignal<Action<T, U, V>>
    {
        public void Dispatch(T type1, U type2, V type3)
        {
            Listeners?.Invoke(type1, type2, type3);
            TakeOnceListeners()?.Invoke(type1, type2, type3);
        }
    }
}
