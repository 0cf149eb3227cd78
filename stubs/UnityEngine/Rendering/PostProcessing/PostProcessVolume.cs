// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessVolume (nothing is drawn: keeps its profile).
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile { get; set; }
    }
}
