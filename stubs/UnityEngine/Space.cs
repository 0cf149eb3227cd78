// Stand-in for UnityEngine.Space: the frame (world or self) that Transform moves and turns in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
