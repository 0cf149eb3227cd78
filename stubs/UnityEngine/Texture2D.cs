// Stand-in for UnityEngine.Texture2D (an image asset held by its size).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
