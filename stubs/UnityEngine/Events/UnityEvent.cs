// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent). No editor: events carry
// no persistent (inspector-wired) calls, only the listeners added at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public abstract partial class UnityEventBase
    {
        /// <summary>Calls wired in the editor: none here, prefabs being built at run time.</summary>
        public int GetPersistentEventCount() { return 0; }

        public Object GetPersistentTarget(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
        public string GetPersistentMethodName(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { throw new ArgumentOutOfRangeException(nameof(index)); }

        public static MethodInfo GetValidMethodInfo(object obj, string functionName, Type[] argumentTypes)
        {
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                var m = t.GetMethod(functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, argumentTypes, null);
                if (m != null) { return m; }
            }
            return null;
        }

        /// <summary>Runs the listeners added so far, in order; one added or removed meanwhile counts from the next call.</summary>
        internal static void Call<TDelegate>(List<TDelegate> listeners, Action<TDelegate> call)
        {
            foreach (var l in listeners.ToArray()) { call(l); }
        }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { Call(listeners, l => l()); }
    }

    [Serializable]
    public abstract partial class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { Call(listeners, l => l(arg0)); }
    }
}
