// Stand-in for UnityEngine.LineRenderer (nothing is drawn).
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
    }
}
