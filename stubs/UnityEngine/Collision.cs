// Stand-in for UnityEngine.Collision (what a collision message carries; no physics world raises one).
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }
}
