// Stand-in for UnityEngine.RuntimePlatform: the platforms the code asks about, with the engine's numbers.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }
}
