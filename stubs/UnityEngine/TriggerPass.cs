// Stand-in for the engine's trigger events (the plainest pass of its physics step): once a frame, after Update, each
// active trigger collider and each other active collider whose object moves (a Rigidbody or a CharacterController on
// it, as the engine requires) get OnTriggerEnter / OnTriggerExit(Collider other) on both objects' behaviours when
// their bounds start or stop overlapping. No contacts, no collisions, no rotation of shapes.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class TriggerPass
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset()
        {
            s_Touching.Clear();
        }

        internal static void Run()
        {
            List<Collider> live = new List<Collider>();
            foreach (Object o in EngineLoop.EnumerateLiveObjects(typeof(Collider), false))
                if (((Collider)o).enabled)
                    live.Add((Collider)o);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider trigger in live)
            {
                if (!trigger.isTrigger)
                    continue;
                foreach (Collider other in live)
                {
                    if (ReferenceEquals(other, trigger) || ReferenceEquals(other.gameObject, trigger.gameObject))
                        continue;
                    if (other.isTrigger && now.Contains(new KeyValuePair<Collider, Collider>(other, trigger)))
                        continue;
                    if (!Moves(trigger) && !Moves(other))
                        continue;
                    if (Overlap(trigger.bounds, other.bounds))
                        now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
                if (!s_Touching.Contains(pair))
                    Send(pair, "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> pair in new List<KeyValuePair<Collider, Collider>>(s_Touching))
                if (!now.Contains(pair) && !pair.Key.m_Destroyed && !pair.Value.m_Destroyed
                    && pair.Key.gameObject.activeInHierarchy && pair.Value.gameObject.activeInHierarchy)
                    Send(pair, "OnTriggerExit");
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        static bool Moves(Collider c)
        {
            return c is CharacterController || (object)c.GetComponent<Rigidbody>() != null;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
            return alo.x <= bhi.x && ahi.x >= blo.x && alo.y <= bhi.y && ahi.y >= blo.y && alo.z <= bhi.z && ahi.z >= blo.z;
        }

        static void Send(KeyValuePair<Collider, Collider> pair, string message)
        {
            SendTo(pair.Key, pair.Value, message);
            SendTo(pair.Value, pair.Key, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            if (self.m_Destroyed || other.m_Destroyed || !self.gameObject.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>())
            {
                if (mb.m_Destroyed)
                    continue;
                try
                {
                    MessageCache.Call(mb, message, other);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
