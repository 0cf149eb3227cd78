// Stand-in for UnityEngine.AudioClip (a sound asset held by its length; nothing is decoded).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
