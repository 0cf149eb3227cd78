// Stand-in for UnityEngine.AnimatorClipInfo (a clip an Animator state plays).
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        // No clips are loaded.
        public AnimationClip clip { get { return null; } }
    }
}
