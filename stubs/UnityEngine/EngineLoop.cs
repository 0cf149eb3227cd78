// Stand-in for the engine's player loop: one frame runs scene loads, Start, FixedUpdate, Update, coroutines, trigger events, Invoke, LateUpdate, end-of-frame waits and destroys. The host and the tests drive it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
            public bool cancelled;
        }

        sealed class DestroyEntry
        {
            public Object target;
            public float due;
        }

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<Component> s_Components = new List<Component>();
        // The behaviours waiting for their Start, in the order their enable was delivered (as the engine starts them: a
        // component that another's Awake adds is enabled, and started, before the components after that one).
        static readonly List<MonoBehaviour> s_PendingStarts = new List<MonoBehaviour>();

        internal static void QueueStart(MonoBehaviour mb)
        {
            s_PendingStarts.Remove(mb);
            s_PendingStarts.Add(mb);
        }
        static readonly List<Object> s_Others = new List<Object>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        static bool s_Dirty;
        static float s_FixedAccumulator;
        static bool s_Quitting;

        // True once Application.Quit was called (the host stops its loop then).
        public static bool IsQuitting
        {
            get { return s_Quitting; }
        }

        public static void Run(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++)
                Frame(deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            if (deltaTime < 0f)
                deltaTime = 0f;
            Time.BeginFrame(deltaTime);
            SceneManagement.SceneManager.ProcessPendingLoads();
            RunPendingStarts();

            s_FixedAccumulator += Time.deltaTime;
            int steps = 0;
            float fixedStep = Time.fixedDeltaTime;
            // Catch-up is capped at 50 fixed steps in one frame, and any time still left over is
            // then dropped. Unity instead bounds catch-up through Time.maximumDeltaTime.
            while (fixedStep > 0f && s_FixedAccumulator >= fixedStep && steps < 50)
            {
                s_FixedAccumulator -= fixedStep;
                steps++;
                Time.BeginFixedStep();
                CallOnBehaviours("FixedUpdate");
                foreach (Coroutine co in s_Coroutines.ToArray())
                    if (!co.m_Done && co.m_Wait == Coroutine.WaitKind.FixedUpdate)
                        co.Step();
                Time.EndFixedStep();
            }
            if (steps == 50)
                s_FixedAccumulator = 0f;

            CallOnBehaviours("Update");
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.ReadyInUpdate())
                    co.Step();
            // Trigger events are handled once per frame, after Update and the coroutines it
            // resumes. In Unity, trigger callbacks run inside each fixed physics step.
            TriggerPass.Run();
            RunInvokes();
            CallOnBehaviours("LateUpdate");
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && co.m_Wait == Coroutine.WaitKind.EndOfFrame)
                    co.Step();
            // Objects that are due to be destroyed go only after the end-of-frame waits have
            // resumed. Unity destroys them after the Update loop and before rendering, which comes
            // before WaitForEndOfFrame resumes.
            RunDestroys();
            Compact();
        }

        // Destroys every object and clears scenes, time, waits and the PlayerPrefs cache (for tests).
        public static void Reset()
        {
            // Loaded prefabs are assets, not the world's objects: they stay, as the game's own caches of them do.
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (!go.m_Destroyed && !go.m_IsAsset && (object)go.m_Transform.m_Parent == null)
                {
                    try
                    {
                        go.DestroyNow();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            foreach (Object o in s_Others.ToArray())
                o.m_Destroyed = true;
            s_GameObjects.Clear();
            s_Components.Clear();
            s_PendingStarts.Clear();
            s_Others.Clear();
            foreach (Coroutine co in s_Coroutines.ToArray())
                co.m_Done = true;
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            TriggerPass.Reset();
            s_FixedAccumulator = 0f;
            s_Quitting = false;
            s_Dirty = false;
            SceneManagement.SceneManager.ResetScenes();
            Time.ResetTime();
            Input.ResetKey();
            PlayerPrefs.ResetCache();
            Resources.ResetCache();
        }

        public static void ApplicationPause(bool paused)
        {
            CallOnAll("OnApplicationPause", paused);
        }

        public static void ApplicationFocus(bool focused)
        {
            CallOnAll("OnApplicationFocus", focused);
        }

        internal static void Quit()
        {
            if (s_Quitting)
                return;
            s_Quitting = true;
            foreach (Component c in s_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                    MessageCache.Call(c, "OnApplicationQuit");
        }

        static void CallOnAll(string message, bool value)
        {
            foreach (Component c in s_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
                    MessageCache.Call(c, message, value);
        }

        static void RunPendingStarts()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_PendingStarts.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed)
                        s_PendingStarts.Remove(mb);
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_EnableDelivered || DestroyDue(mb))
                        continue;
                    s_PendingStarts.Remove(mb);
                    mb.m_Started = true;
                    any = true;
                    MessageCache.Call(mb, "Start");
                }
                if (!any)
                    break;
            }
        }

        // A behaviour destroyed before its first frame (Destroy in its Awake) gets no Start, as in the engine.
        static bool DestroyDue(MonoBehaviour mb)
        {
            foreach (DestroyEntry d in s_Destroys)
                if (d.due <= Time.time && (ReferenceEquals(d.target, mb) || ReferenceEquals(d.target, mb.m_GameObject)))
                    return true;
            return false;
        }

        static void CallOnBehaviours(string message)
        {
            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || !mb.m_Started || mb.m_Destroyed || !mb.m_EnableDelivered)
                    continue;
                MessageCache.Call(mb, message);
            }
        }

        // ---- registries ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static void UnregisterGameObject(GameObject go)
        {
            s_Dirty = true;
        }

        internal static void RegisterComponent(Component c)
        {
            s_Components.Add(c);
        }

        internal static void UnregisterComponent(Component c)
        {
            s_Dirty = true;
        }

        internal static void RegisterOther(Object o)
        {
            s_Others.Add(o);
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed)
                    yield return go;
        }

        // Live objects of that type, in order of creation; inactive ones only when asked.
        internal static IEnumerable<Object> EnumerateLiveObjects(Type type, bool includeInactive)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
                foreach (GameObject go in s_GameObjects.ToArray())
                    if (!go.m_Destroyed && (includeInactive || go.activeInHierarchy))
                        yield return go;
            foreach (Component c in s_Components.ToArray())
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && (includeInactive || c.m_GameObject.activeInHierarchy))
                    yield return c;
            foreach (Object o in s_Others.ToArray())
                if (!o.m_Destroyed && type.IsInstanceOfType(o))
                    yield return o;
        }

        static void Compact()
        {
            if (!s_Dirty)
                return;
            s_Dirty = false;
            s_GameObjects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Others.RemoveAll(o => o.m_Destroyed);
        }

        // ---- coroutines ----

        internal static void AddCoroutine(Coroutine co)
        {
            s_Coroutines.Add(co);
        }

        internal static void RemoveCoroutine(Coroutine co)
        {
            s_Coroutines.Remove(co);
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (ReferenceEquals(e.target, target) && (method == null || e.method == method))
                    e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.cancelled && ReferenceEquals(e.target, target) && (method == null || e.method == method))
                    return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || Time.time < e.due)
                    continue;
                if (e.target.m_Destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.rate > 0f)
                    e.due += e.rate;
                else
                    e.cancelled = true;
                if (MessageCache.FindMethod(e.target.GetType(), e.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                else
                    MessageCache.Call(e.target, e.method);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object target, float delay)
        {
            foreach (DestroyEntry d in s_Destroys)
                if (ReferenceEquals(d.target, target) && d.due <= Time.time + delay)
                    return;
            s_Destroys.Add(new DestroyEntry { target = target, due = Time.time + delay });
        }

        static void RunDestroys()
        {
            if (s_Destroys.Count == 0)
                return;
            List<DestroyEntry> due = new List<DestroyEntry>();
            foreach (DestroyEntry d in s_Destroys)
                if (d.due <= Time.time)
                    due.Add(d);
            foreach (DestroyEntry d in due)
                s_Destroys.Remove(d);
            foreach (DestroyEntry d in due)
            {
                if (d.target.m_Destroyed)
                    continue;
                try
                {
                    d.target.DestroyNow();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_Dirty = true;
        }
    }
}
