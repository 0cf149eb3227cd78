// Stand-in for UnityEngine.Profiling.Profiler: memory figures of objects (the bytes a text asset holds; other objects hold no native memory here).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetRuntimeMemorySizeLong(Object o)
        {
            TextAsset t = o as TextAsset;
            return (object)t == null ? 0L : t.bytes.Length;
        }
    }
}
