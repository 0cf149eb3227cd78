// Stand-in for UnityEngine.Animation, the legacy clip player (no clips are loaded: Play starts nothing).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }

        public bool Play()
        {
            return false;
        }
    }
}
