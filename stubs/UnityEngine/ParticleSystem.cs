// Stand-in for UnityEngine.ParticleSystem and its main module (nothing is emitted: keeps its settings).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private float m_Duration = 5f;
        private bool m_Loop = true;
        private float m_StartDelayMultiplier;
        private bool m_PlayOnAwake = true;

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

        // Nothing is emitted.
        public void Play()
        {
        }

        public void Play(bool withChildren)
        {
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Stop ends emission and, by default, lets
        /// particles already alive play out.
        /// </summary>
        public void Stop()
        {
        }
    }
}
