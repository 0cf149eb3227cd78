// Stand-in for UnityEngine.AudioSource and AudioRolloffMode (nothing is heard: keeps its clip and settings; a clip counts as playing for its length).
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1
    }

    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_PlayOnAwake = true;
        private float m_MaxDistance = 500f;
        private bool m_Playing;
        private float m_PlayStart;
        private float m_PlayLength;

        public AudioClip clip { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get; set; }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
        public AudioRolloffMode rolloffMode { get; set; }
        /// <summary>
        /// A plain value here: it never advances while playing and setting it does not seek, unlike
        /// Unity, where it reports and moves the playback position.
        /// </summary>
        public float time { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if (loop && (object)clip != null && m_PlayLength > 0f) return true;
                return Time.unscaledTime - m_PlayStart < m_PlayLength;
            }
        }

        public void Play()
        {
            if ((object)clip == null) return;
            Start(clip.length - time);
        }

        /// <summary>
        /// Restarts the single timer behind isPlaying, so an earlier Play can count as finished too
        /// soon; Unity mixes one-shots alongside the current clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if ((object)clip == null) return;
            Start(clip.length);
        }

        private void Start(float length)
        {
            m_Playing = true;
            m_PlayStart = Time.unscaledTime;
            m_PlayLength = length;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
