// Stand-in for UnityEngine.RenderSettings (the scene's lighting settings, kept as set).
namespace UnityEngine
{
    public static class RenderSettings
    {
        private static Color s_AmbientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        private static float s_AmbientIntensity = 1f;

        public static Color ambientLight { get { return s_AmbientLight; } set { s_AmbientLight = value; } }
        public static float ambientIntensity { get { return s_AmbientIntensity; } set { s_AmbientIntensity = value; } }
    }
}
