// Stand-in for UnityEngine.AI.NavMeshHit (result of a navigation query).
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        private Vector3 m_Position;
        private float m_Distance;
        private bool m_Hit;

        internal NavMeshHit(Vector3 position, float distance, bool hit)
        {
            m_Position = position;
            m_Distance = distance;
            m_Hit = hit;
        }

        public Vector3 position { get { return m_Position; } set { m_Position = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public bool hit { get { return m_Hit; } set { m_Hit = value; } }
    }
}
