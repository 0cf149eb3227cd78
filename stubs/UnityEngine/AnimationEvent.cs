// Stand-in for UnityEngine.AnimationEvent (the arguments an animation event passes to its function).
namespace UnityEngine
{
    public class AnimationEvent
    {
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
    }
}
