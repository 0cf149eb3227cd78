// Stand-in for UnityEngine.RuntimeAnimatorController (an animator controller asset; nothing in it is run).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
