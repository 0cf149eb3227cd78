// Stand-in for UnityEngine.ParticleSystem and its main module (nothing is emitted: keeps its settings and whether it was told to play).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private float m_Duration = 5f;
        private bool m_Loop = true;
        private float m_StartDelayMultiplier;
        private bool m_PlayOnAwake = true;
        private bool m_Playing;

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public float startDelayMultiplier { get { return m_System.m_StartDelayMultiplier; } set { m_System.m_StartDelayMultiplier = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            m_Playing = true;
            if (withChildren) ForChildren(true);
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            m_Playing = false;
            if (withChildren) ForChildren(false);
        }

        private void ForChildren(bool play)
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < systems.Length; i++)
            {
                if ((object)systems[i] != this) systems[i].m_Playing = play;
            }
        }
    }
}
