// Stand-in for UnityEngine.RaycastHit (result of a ray cast).
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 m_Point;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        // The BoxCollider that a cast hit (Physics.Raycast), and how far along the ray.
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
