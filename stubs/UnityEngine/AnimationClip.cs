// Stand-in for UnityEngine.AnimationClip and WrapMode (a clip asset held by its length and wrap mode).
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }
}
