// Stand-in for UnityEngine.ReflectionProbe (nothing is reflected: keeps its intensity).
namespace UnityEngine
{
    public class ReflectionProbe : Behaviour
    {
        private float m_Intensity = 1f;

        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
    }
}
