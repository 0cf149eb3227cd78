// Stand-in for UnityEngine.Physics (no physics world: a ray cast hits only the active BoxColliders of its layers, by their boxes; a trigger sphere touches the capsules, spheres and character controllers that reach it, for OnTriggerEnter and OnTriggerExit; settings are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);

        private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
        private static readonly bool[,] s_IgnoredLayers = new bool[32, 32];
        private static readonly HashSet<KeyValuePair<Collider, Collider>> s_IgnoredPairs = new HashSet<KeyValuePair<Collider, Collider>>();

        public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // The nearest box of an active BoxCollider on the mask's layers that the ray meets within its distance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            bool hit = false;
            foreach (BoxCollider box in BoxCollider.Live())
            {
                float distance;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || !box.gameObject.activeInHierarchy)
                    continue;
                if (box.bounds.IntersectRay(ray, out distance) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = box, distance = distance };
                    hit = true;
                }
            }
            return hit;
        }

        private static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

        // After each fixed step (the engine's physics step): the pairs of an active trigger SphereCollider and another
        // active collider (a capsule, sphere or character controller, by its radius around its center) that reach each
        // other; a new pair calls OnTriggerEnter on both objects' scripts (each given the other's collider), a pair that
        // parted OnTriggerExit. Rotation and scale are not simulated.
        internal static void StepTriggers()
        {
            List<Collider> all = new List<Collider>();
            foreach (Object o in EngineLoop.EnumerateLiveObjects(typeof(Collider), false))
                if (((Collider)o).enabled && Radius((Collider)o) >= 0f)
                    all.Add((Collider)o);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider trigger in all)
            {
                SphereCollider sphere = trigger as SphereCollider;
                if (sphere == null || !trigger.isTrigger)
                    continue;
                foreach (Collider other in all)
                    if (other.gameObject != trigger.gameObject && !other.isTrigger
                        && Vector3.Distance(trigger.transform.position, Center(other)) <= sphere.radius + Radius(other))
                        now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
                if (!s_Touching.Contains(pair))
                {
                    pair.Key.gameObject.DeliverMessage("OnTriggerEnter", pair.Value);
                    pair.Value.gameObject.DeliverMessage("OnTriggerEnter", pair.Key);
                }
            foreach (KeyValuePair<Collider, Collider> pair in s_Touching)
                if (!now.Contains(pair) && pair.Key && pair.Value && pair.Key.gameObject.activeInHierarchy && pair.Value.gameObject.activeInHierarchy)
                {
                    pair.Key.gameObject.DeliverMessage("OnTriggerExit", pair.Value);
                    pair.Value.gameObject.DeliverMessage("OnTriggerExit", pair.Key);
                }
            s_Touching = now;
        }

        // A collider's reach around its center: -1 for the shapes the triggers do not test (boxes).
        private static float Radius(Collider c)
        {
            if (c is SphereCollider) return ((SphereCollider)c).radius;
            if (c is CapsuleCollider) return ((CapsuleCollider)c).radius;
            if (c is CharacterController) return ((CharacterController)c).radius;
            return -1f;
        }

        private static Vector3 Center(Collider c)
        {
            if (c is CapsuleCollider) return c.transform.position + ((CapsuleCollider)c).center;
            if (c is CharacterController) return c.transform.position + ((CharacterController)c).center;
            return c.transform.position;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 >= 32 || layer2 < 0 || layer2 >= 32) return;
            s_IgnoredLayers[layer1, layer2] = ignore;
            s_IgnoredLayers[layer2, layer1] = ignore;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(collider1, collider2);
            KeyValuePair<Collider, Collider> back = new KeyValuePair<Collider, Collider>(collider2, collider1);
            if (ignore)
            {
                s_IgnoredPairs.Add(pair);
            }
            else
            {
                s_IgnoredPairs.Remove(pair);
                s_IgnoredPairs.Remove(back);
            }
        }
    }
}
