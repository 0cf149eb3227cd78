// Stand-in for UnityEngine.BoxCollider, SphereCollider and CapsuleCollider (plain holders of their shape; a box is what Physics.Raycast hits).
using System.Collections.Generic;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        private static readonly List<BoxCollider> s_Made = new List<BoxCollider>();
        private Vector3 m_Size = Vector3.one;

        public BoxCollider()
        {
            lock (s_Made) s_Made.Add(this);
        }

        public Vector3 center { get; set; }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        // The box in the world: its center from the object's position, its size unscaled (no rotation or scale is simulated).
        public override Bounds bounds { get { return new Bounds(transform.position + center, m_Size); } }

        // The boxes not destroyed, for the ray casts.
        internal static List<BoxCollider> Live()
        {
            lock (s_Made)
            {
                s_Made.RemoveAll(b => b.m_Destroyed);
                return new List<BoxCollider>(s_Made);
            }
        }
    }

    public class SphereCollider : Collider
    {
        private float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }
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
    }
}
