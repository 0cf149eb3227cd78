// Stand-in for UnityEngine.Coroutine: a running coroutine of a MonoBehaviour, stepped by EngineLoop (nested enumerators run on its stack).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Steps the top enumerator of a stack, pushing a yielded enumerator and popping one that ends,
    /// and records what the last yield waits for. ReadyInUpdate lets it resume no earlier than the
    /// frame after that yield, and only for a plain yield, an elapsed WaitForSeconds or a finished
    /// AsyncOperation; other waits are not resumed there. Finishing, by running out, a logged
    /// exception or Stop, drops it from its owner and EngineLoop and at once steps each coroutine
    /// still waiting on it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            OtherCoroutine,
            Operation
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal bool m_Done;
        internal WaitKind m_Wait;
        internal float m_Until;
        internal int m_YieldFrame;
        internal AsyncOperation m_Operation;
        bool m_Stepping;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        // Whether the coroutine may go on in the update part of the frame.
        internal bool ReadyInUpdate()
        {
            if (m_Done || m_Stepping || m_YieldFrame >= Time.frameCount)
                return false;
            switch (m_Wait)
            {
                case WaitKind.NextFrame:
                    return true;
                case WaitKind.Seconds:
                    return Time.time >= m_Until;
                case WaitKind.Operation:
                    return m_Operation == null || m_Operation.isDone;
                default:
                    return false;
            }
        }

        // Runs the coroutine up to its next yield.
        internal void Step()
        {
            if (m_Done || m_Stepping)
                return;
            m_Stepping = true;
            try
            {
                while (true)
                {
                    IEnumerator top = m_Stack.Peek();
                    bool more;
                    try
                    {
                        more = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        Finish();
                        return;
                    }
                    if (m_Done)
                        return;
                    if (!more)
                    {
                        m_Stack.Pop();
                        if (m_Stack.Count == 0)
                        {
                            Finish();
                            return;
                        }
                        continue;
                    }
                    object yielded = top.Current;
                    m_YieldFrame = Time.frameCount;
                    m_Operation = null;
                    Coroutine other = yielded as Coroutine;
                    if ((object)other != null)
                    {
                        if (other.m_Done)
                            continue;
                        m_Wait = WaitKind.OtherCoroutine;
                        other.m_Waiters.Add(this);
                        return;
                    }
                    if (yielded is WaitForSeconds)
                    {
                        m_Wait = WaitKind.Seconds;
                        m_Until = Time.time + ((WaitForSeconds)yielded).m_Seconds;
                        return;
                    }
                    if (yielded is WaitForEndOfFrame)
                    {
                        m_Wait = WaitKind.EndOfFrame;
                        return;
                    }
                    if (yielded is WaitForFixedUpdate)
                    {
                        m_Wait = WaitKind.FixedUpdate;
                        return;
                    }
                    if (yielded is AsyncOperation)
                    {
                        m_Wait = WaitKind.Operation;
                        m_Operation = (AsyncOperation)yielded;
                        return;
                    }
                    IEnumerator nested = yielded as IEnumerator;
                    if (nested != null)
                    {
                        m_Stack.Push(nested);
                        continue;
                    }
                    m_Wait = WaitKind.NextFrame;
                    return;
                }
            }
            finally
            {
                m_Stepping = false;
            }
        }

        internal void Stop()
        {
            Finish();
        }

        void Finish()
        {
            if (m_Done)
                return;
            m_Done = true;
            m_Stack.Clear();
            if ((object)m_Owner != null)
                m_Owner.m_Coroutines.Remove(this);
            EngineLoop.RemoveCoroutine(this);
            if (m_Waiters.Count > 0)
            {
                Coroutine[] waiters = m_Waiters.ToArray();
                m_Waiters.Clear();
                foreach (Coroutine w in waiters)
                    if (!w.m_Done && w.m_Wait == WaitKind.OtherCoroutine)
                        w.Step();
            }
        }
    }
}
