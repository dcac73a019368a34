// Stand-in for StrangeIoC's signals: listeners added once each, called in order on Dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate callback)
        {
            if (callback != null && !listeners.Contains(callback))
            {
                listeners.Add(callback);
            }
        }

        protected void Remove(Delegate callback)
        {
            listeners.Remove(callback);
        }

        protected Delegate[] Listeners()
        {
            return listeners.ToArray();
        }

        // The command binder's listener: called with no arguments, after the listeners added before it.
        internal void AddCommandListener(Action callback)
        {
            Add(callback);
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action callback)
        {
            Remove(callback);
        }

        public void Dispatch()
        {
            foreach (Delegate d in Listeners())
            {
                ((Action)d)();
            }
        }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback)
        {
            Add(callback);
        }

        public void RemoveListener(Action<T> callback)
        {
            Remove(callback);
        }

        /// <summary>
        /// StrangeIoC runs the typed listeners first, then gives the command binder's listener the
        /// signal and an object array of the value; here they run in the order added.
        /// </summary>
        public void Dispatch(T value)
        {
            foreach (Delegate d in Listeners())
            {
                if (d is Action<T> listener)
                {
                    listener(value);
                }
                else
                {
                    ((Action)d)();
                }
            }
        }
    }
}
