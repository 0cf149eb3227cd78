// Stand-in for UnityEngine.UI.RawImage (nothing is drawn: keeps its texture).
namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }
}
