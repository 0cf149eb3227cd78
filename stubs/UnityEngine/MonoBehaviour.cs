// Stand-in for UnityEngine.MonoBehaviour: script components with messages (found by name), coroutines and Invoke, run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's MonoBehaviour also has print and useGUILayout, which this stub lacks.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = MessageCache.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            // Of overloads by the name, the one whose parameter takes the value.
            if (method != null && value != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == methodName && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                        {
                            method = m;
                            t = typeof(MonoBehaviour);
                            break;
                        }
            if (method == null && value == null)
                method = MessageCache.FindMethod(GetType(), methodName, 1);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartCoroutineNamed(routine, methodName);
        }

        internal Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null!");
                return null;
            }
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            m_Coroutines.Add(co);
            EngineLoop.AddCoroutine(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null)
                return;
            foreach (Coroutine co in m_Coroutines.ToArray())
                if (co.m_Root == routine)
                    co.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
                return;
            if (routine.m_Owner == this)
                routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
                if (co.m_MethodName == methodName)
                    co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_Coroutines.ToArray())
                co.Stop();
        }

        // ---- invoke ----

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>
        /// Unity also has CancelInvoke() and IsInvoking() without a name, covering every invoke on
        /// the behaviour; this stub has only the named forms.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName ?? "");
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.IsInvoking(this, methodName ?? "");
        }

        // ---- lifecycle ----

        internal override void Deactivate()
        {
            base.Deactivate();
            // A coroutine stops when its object is deactivated (not when the behaviour is disabled).
            if ((object)m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
                StopAllCoroutines();
        }

        internal override void OnDestroyedInternal()
        {
            StopAllCoroutines();
            EngineLoop.CancelInvokes(this, null);
        }
    }
}
