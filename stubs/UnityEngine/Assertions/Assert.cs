// Stand-in for UnityEngine.Assertions.Assert: the namespace the code imports (it calls none of the checks).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
