// Stand-in for UnityEngine.Collider (no physics world: keeps what is set on it; its bounds serve TriggerPass).
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        // The world box of the shape (its center and size scaled by the transform; rotation is not applied); a plain
        // collider is the point where it sits.
        public Bounds bounds { get { return Shape(transform.lossyScale); } }

        internal virtual Bounds Shape(Vector3 scale)
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        internal Bounds Box(Vector3 center, Vector3 size, Vector3 scale)
        {
            Vector3 s = new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z));
            return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Scale(size, s));
        }

        // There is no shape to hit.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
