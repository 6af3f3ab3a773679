// Stands in for the Unity engine: finds and calls Unity messages (Awake, Start, Update, ...) by
// reflection, private or public, cached per type.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine.Internal
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> s_Cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method named so on the type or its bases, with argCount parameters
        /// (-1: none or one, preferring none).</summary>
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            return s_Cache.GetOrAdd((type, name, argCount), k =>
            {
                for (Type t = k.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    MethodInfo one = null;
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name != k.Item2 || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == 0 && k.Item3 != 1) return m;
                        if (n == 1 && k.Item3 != 0 && one == null) one = m;
                    }
                    if (one != null) return one;
                }
                return null;
            });
        }

        /// <summary>Calls a message with no arguments; exceptions are logged as Unity does.
        /// Returns what the method returned.</summary>
        internal static object Call(Object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return null;
            return Invoke(target, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Sends a message with an optional argument; true when a receiver existed.</summary>
        internal static bool Send(Object target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, -1);
            if (m == null) return false;
            Invoke(target, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, value == null ? -1 : 1);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Invoke(mb, m, args) as IEnumerator;
        }
    }
}
