// Stand-in for UnityEngine.AnimatorStateInfo (what an Animator tells of its current state).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        // No clips are loaded, so every state lasts one second at speed 1.
        internal const float DefaultLength = 1f;

        private readonly string m_Name;
        private readonly int m_Hash;
        private readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, int hash, float normalizedTime)
        {
            m_Name = name;
            m_Hash = hash;
            m_NormalizedTime = normalizedTime;
        }

        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return DefaultLength; } }

        public int fullPathHash
        {
            get { return m_Name != null ? Animator.StringToHash(Animator.FullPath(m_Name)) : m_Hash; }
        }

        // True for the state's full path ("Base Layer.Attack"), its path without the layer, or its short name; a state played
        // by its short name sits in any sub-state machine ("Skill.ChargeAttack").
        public bool IsName(string name)
        {
            if (name == null) return false;
            // Before any state is played there is no named state (a controller's default state has a name).
            if (m_Name == null && m_Hash == 0) return false;
            if (m_Name == null) return Animator.StringToHash(name) == m_Hash;
            if (name == m_Name || Animator.FullPath(name) == Animator.FullPath(m_Name)) return true;
            int dot = m_Name.LastIndexOf('.');
            return dot >= 0 ? m_Name.Substring(dot + 1) == name : name.EndsWith("." + m_Name);
        }
    }
}
