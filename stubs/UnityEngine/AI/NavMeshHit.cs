// Stand-in for UnityEngine.AI.NavMeshHit (result of a navigation query).
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        private Vector3 m_Position;

        internal NavMeshHit(Vector3 position)
        {
            m_Position = position;
        }

        public Vector3 position { get { return m_Position; } set { m_Position = value; } }
    }
}
