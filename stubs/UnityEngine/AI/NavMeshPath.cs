// Stand-in for UnityEngine.AI.NavMeshPath and NavMeshPathStatus (a path as its corner points).
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];
        private NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
        public NavMeshPathStatus status { get { return m_Status; } }

        public void ClearCorners()
        {
            m_Corners = new Vector3[0];
            m_Status = NavMeshPathStatus.PathInvalid;
        }

        internal void SetStraight(Vector3 from, Vector3 to)
        {
            // Two corners, start and end; Unity's computed paths bend round obstacles with more.
            m_Corners = new Vector3[] { from, to };
            m_Status = NavMeshPathStatus.PathComplete;
        }

        internal int CornerCount { get { return m_Corners.Length; } }

        internal Vector3 LastCorner { get { return m_Corners[m_Corners.Length - 1]; } }
    }
}
