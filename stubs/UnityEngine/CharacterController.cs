// Stand-in for UnityEngine.CharacterController (no physics world: Move adds the motion to the position; the ground is the plane y = 0, as NavMesh's open plane, which a move does not pass below and on which the controller stands).
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0
    }

    public class CharacterController : Collider
    {
        private float m_SlopeLimit = 45f;
        private float m_Radius = 0.5f;
        private float m_Height = 2f;

        public float slopeLimit { get { return m_SlopeLimit; } set { m_SlopeLimit = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public Vector3 center { get; set; }

        internal override Bounds Shape(Vector3 scale)
        {
            return Box(center, new Vector3(2f * m_Radius, System.Math.Max(m_Height, 2f * m_Radius), 2f * m_Radius), scale);
        }

        // Standing on the ground plane.
        public bool isGrounded { get { return transform.position.y <= 0f; } }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            Vector3 to = transform.position + motion;
            if (to.y < 0f && motion.y < 0f)
                to.y = 0f;
            transform.position = to;
            return CollisionFlags.None;
        }
    }
}
