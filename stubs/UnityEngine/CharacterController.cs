// Stand-in for UnityEngine.CharacterController (no physics world: Move adds the motion to the position).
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

        // Nothing to stand on without a physics world.
        public bool isGrounded { get { return false; } }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
    }
}
