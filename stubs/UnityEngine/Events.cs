// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): listeners called in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void Each(Action<Delegate> call)
        {
            foreach (Delegate d in listeners.ToArray())
            {
                call(d);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        /// <summary>
        /// Only listeners added with AddListener run here, whereas Unity's Invoke also calls the
        /// persistent listeners set up in the Inspector.
        /// </summary>
        public void Invoke() { Each(d => ((UnityAction)d)()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { Each(d => ((UnityAction<T0>)d)(arg0)); }
    }
}
