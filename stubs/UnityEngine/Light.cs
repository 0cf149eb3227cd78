// Stand-in for UnityEngine.Light (nothing is lit: keeps its intensity).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        private float m_Intensity = 1f;

        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
    }
}
