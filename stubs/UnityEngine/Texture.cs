// Stand-in for UnityEngine.Texture (an image asset; nothing is drawn, only its size is kept).
namespace UnityEngine
{
    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }
}
