// Stand-in for UnityEngine.Physics (no physics world: a ray cast hits only the active BoxColliders of its layers, by their boxes (TriggerPass gives the trigger events); settings are kept).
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

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            // Layers outside 0 to 31 are skipped silently in this stub, while Unity reports them
            // as an error.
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
