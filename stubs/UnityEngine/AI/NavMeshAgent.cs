// Stand-in for UnityEngine.AI.NavMeshAgent and ObstacleAvoidanceType (nothing walks by itself: keeps its settings, destination and straight path; Move moves the transform).
namespace UnityEngine.AI
{
    /// <summary>
    /// Unity's enum also has NoObstacleAvoidance (0), MedQualityObstacleAvoidance (2) and
    /// GoodQualityObstacleAvoidance (3); only these two are declared here.
    /// </summary>
    public enum ObstacleAvoidanceType
    {
        LowQualityObstacleAvoidance = 1,
        HighQualityObstacleAvoidance = 4
    }

    public class NavMeshAgent : Behaviour
    {
        private float m_Speed = 3.5f;
        private float m_AngularSpeed = 120f;
        private float m_Acceleration = 8f;
        private float m_Radius = 0.5f;
        private float m_Height = 2f;
        private bool m_AutoTraverseOffMeshLink = true;
        private bool m_AutoRepath = true;
        private int m_AreaMask = NavMesh.AllAreas;
        private ObstacleAvoidanceType m_ObstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        private NavMeshPath m_Path = new NavMeshPath();
        private Vector3 m_Destination;
        private bool m_AutoBraking = true;
        private int m_AvoidancePriority = 50;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public float stoppingDistance { get; set; }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public bool autoTraverseOffMeshLink { get { return m_AutoTraverseOffMeshLink; } set { m_AutoTraverseOffMeshLink = value; } }
        public bool autoRepath { get { return m_AutoRepath; } set { m_AutoRepath = value; } }
        public int areaMask { get { return m_AreaMask; } set { m_AreaMask = value; } }
        public ObstacleAvoidanceType obstacleAvoidanceType { get { return m_ObstacleAvoidanceType; } set { m_ObstacleAvoidanceType = value; } }
        public bool isStopped { get; set; }
        public bool autoBraking { get { return m_AutoBraking; } set { m_AutoBraking = value; } }
        public float baseOffset { get; set; }
        public int avoidancePriority { get { return m_AvoidancePriority; } set { m_AvoidancePriority = value; } }

        // Nothing walks by itself, so the agent stays where its transform is.
        public Vector3 velocity { get; set; }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }

        // The open plane is everywhere, so an active agent is always on it.
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }

        // Paths are worked out at once.
        public bool pathPending { get { return false; } }
        public bool hasPath { get { return m_Path.CornerCount > 0; } }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath copy = new NavMeshPath();
                if (hasPath) copy.SetStraight(transform.position, m_Path.LastCorner);
                return copy;
            }
            set { SetPath(value); }
        }

        public Vector3 destination
        {
            get { return hasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public Vector3 pathEndPosition { get { return hasPath ? m_Path.LastCorner : transform.position; } }

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, m_Path.LastCorner) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh) return false;
            m_Destination = target;
            m_Path.SetStraight(transform.position, target);
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (!isOnNavMesh || path == null || path.CornerCount == 0) return false;
            // Only the given path's last corner is kept, with a straight line to it, whereas
            // Unity's agent follows every corner it is given.
            m_Destination = path.LastCorner;
            m_Path.SetStraight(transform.position, path.LastCorner);
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!isOnNavMesh) return false;
            return NavMesh.CalculatePath(transform.position, targetPosition, m_AreaMask, path);
        }

        public void ResetPath()
        {
            m_Path.ClearCorners();
        }

        public void Stop()
        {
            isStopped = true;
        }

        public void Resume()
        {
            isStopped = false;
        }

        public void Move(Vector3 offset)
        {
            // Unity's Move keeps the agent on the NavMesh surface and stops it at edges; here the
            // offset is added to the position with no limit.
            if (!isOnNavMesh) return;
            transform.position = transform.position + offset;
        }
    }
}
