// Stand-in for UnityEngine.RaycastHit (result of a ray cast).
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 m_Point;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        // No physics world: a cast never hits a collider.
        public Collider collider { get; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
