// Stand-in for UnityEngine.Audio.AudioMixer (a mixer asset; nothing is mixed).
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
