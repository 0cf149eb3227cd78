// Stand-in for UnityEngine.QualitySettings: the quality level and vsync count, kept as set.
namespace UnityEngine
{
    public static class QualitySettings
    {
        internal static int s_Level;

        public static int vSyncCount { get; set; } = 1;

        public static void SetQualityLevel(int index)
        {
            s_Level = index;
        }
    }
}
