// Stand-in for UnityEngine.Gizmos (editor drawing; nothing is drawn, the color is kept).
namespace UnityEngine
{
    public static class Gizmos
    {
        private static Color s_Color = Color.white;

        public static Color color { get { return s_Color; } set { s_Color = value; } }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
