// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners kept as delegates, called in the order they were added.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected void Remove(Delegate d)
        {
            int i = listeners.FindLastIndex(x => x.Equals(d));
            if (i >= 0) listeners.RemoveAt(i);
        }
        public void RemoveAllListeners() => listeners.Clear();
        internal Delegate[] Snapshot() => listeners.ToArray();

        /// <summary>Copy for Instantiate: a listener whose target is an engine object inside the copied hierarchy
        /// is rebuilt on that object's copy; other listeners are kept as they are.</summary>
        internal UnityEventBase CloneRemapped(Dictionary<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<Delegate>();
            foreach (Delegate d in listeners)
                foreach (Delegate one in d.GetInvocationList())
                    copy.listeners.Add(one.Target is Object o && map.TryGetValue(o, out object target)
                        ? Delegate.CreateDelegate(one.GetType(), target, one.Method)
                        : one);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }

}
