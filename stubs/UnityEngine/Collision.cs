// Stand-in for UnityEngine.Collision (what a collision message carries; no physics raises one by itself).
namespace UnityEngine
{
    public class Collision
    {
        private readonly Collider m_Collider;

        public Collision(Collider collider)
        {
            m_Collider = collider;
        }

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
    }
}
