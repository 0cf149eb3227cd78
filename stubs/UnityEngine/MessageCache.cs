// Stand-in for the engine's script message lookup: finds Awake/Start/Update/... and SendMessage targets by name, public or not, through the class chain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageCache
    {
        const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name with that many parameters (-1: zero or one).
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (name == null)
                return null;
            var key = (type, name, parameterCount);
            MethodInfo found;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out found))
                    return found;
            }
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (parameterCount == -1 ? n <= 1 : n == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            lock (s_Cache)
            {
                s_Cache[key] = found;
            }
            return found;
        }

        // The engine's own base classes hold no script messages.
        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        // Calls a parameterless message; a message that returns IEnumerator runs as a coroutine.
        internal static void Call(Object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            if (m == null)
                return;
            Invoke(target, m, null);
        }

        internal static void Call(Object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            if (m != null)
            {
                Invoke(target, m, new object[] { arg });
                return;
            }
            Call(target, name);
        }

        // SendMessage: a method of that name taking the value (or nothing); true if there was one.
        internal static bool CallWithValue(Object target, string name, object value)
        {
            MethodInfo m = null;
            if (value != null)
            {
                MethodInfo one = FindMethod(target.GetType(), name, 1);
                if (one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    m = one;
            }
            if (m == null)
                m = FindMethod(target.GetType(), name, 0);
            if (m == null && value == null)
                m = FindMethod(target.GetType(), name, 1);
            if (m == null)
                return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new object[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            Invoke(target, m, args);
            return true;
        }

        /// <summary>
        /// Any message that returns IEnumerator is started as a coroutine here; Unity does this
        /// only for some messages, such as Start, and reports an error for an IEnumerator Update.
        /// </summary>
        internal static void Invoke(Object target, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && (object)mb != null)
                mb.StartCoroutineNamed(routine, m.Name);
        }
    }
}
