// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T0>, persistent calls).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // A listener stored with the event (set up in the editor in Unity): copied by Instantiate.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object[] args;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName, params object[] args)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, args = args });
        }

        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (var c in persistentCalls.ToArray())
            {
                if (c.target == null) continue;
                object[] a = c.args != null && c.args.Length > 0 ? c.args : eventArgs;
                // Methods match on name and parameter count only, searching from the most derived
                // type up, and fall back to a parameterless one; Unity also matches argument
                // types.
                MethodInfo m = Find(c.target.GetType(), c.methodName, a.Length) ?? Find(c.target.GetType(), c.methodName, (a = new object[0]).Length);
                if (m == null) throw new MissingMethodException(c.target.GetType().Name, c.methodName);
                m.Invoke(c.target, a);
            }
        }

        static MethodInfo Find(Type t, string name, int argc)
        {
            for (; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argc) return m;
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void RemoveListener(UnityAction call) { calls -= call; }
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            calls?.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) { InvokePersistent(new object[] { arg0 }); }
    }
}
