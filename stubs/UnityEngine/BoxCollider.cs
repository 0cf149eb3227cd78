// Stand-in for UnityEngine.BoxCollider, SphereCollider and CapsuleCollider (plain holders of their shape).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        private Vector3 m_Size = Vector3.one;

        public Vector3 center { get; set; }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override Bounds Shape(Vector3 scale) { return Box(center, m_Size, scale); }
    }

    public class SphereCollider : Collider
    {
        private float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public Vector3 center { get; set; }

        internal override Bounds Shape(Vector3 scale)
        {
            float r = m_Radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Max(System.Math.Abs(scale.y), System.Math.Abs(scale.z)));
            return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(2f * r, 2f * r, 2f * r));
        }
    }

    public class CapsuleCollider : Collider
    {
        private float m_Radius = 0.5f;
        private float m_Height = 2f;
        private int m_Direction = 1;

        public Vector3 center { get; set; }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public int direction { get { return m_Direction; } set { m_Direction = value; } }

        internal override Bounds Shape(Vector3 scale)
        {
            float d = 2f * m_Radius, h = System.Math.Max(m_Height, d);
            return Box(center, new Vector3(m_Direction == 0 ? h : d, m_Direction == 1 ? h : d, m_Direction == 2 ? h : d), scale);
        }
    }
}
