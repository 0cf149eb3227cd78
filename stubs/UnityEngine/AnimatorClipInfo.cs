// Stand-in for UnityEngine.AnimatorClipInfo (a clip an Animator state plays, with its weight).
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        private readonly AnimationClip m_Clip;

        internal AnimatorClipInfo(AnimationClip clip)
        {
            m_Clip = clip;
        }

        public AnimationClip clip { get { return m_Clip; } }
    }
}
