// Stand-in for UnityEngine.Collider (plain holder: no physics world; keeps what is set on it).
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        // No shape is simulated: the bounds are the point where the collider sits.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // There is no shape to hit.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
