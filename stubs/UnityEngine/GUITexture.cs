// Stand-in for UnityEngine.GUITexture (removed from the engine in 2019; nothing is drawn: keeps its color).
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        private Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
