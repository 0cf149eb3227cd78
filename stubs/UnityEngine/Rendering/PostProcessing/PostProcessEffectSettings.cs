// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessEffectSettings and DepthOfField (effect settings; nothing is drawn).
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
    }

    public class DepthOfField : PostProcessEffectSettings
    {
    }
}
