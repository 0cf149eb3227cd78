// Stand-in for UnityEngine.GUI, GUIStyle, GUIStyleState and TextAnchor (the immediate-mode UI; nothing is drawn).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        private GUIStyleState m_Normal = new GUIStyleState();

        public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    public class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
