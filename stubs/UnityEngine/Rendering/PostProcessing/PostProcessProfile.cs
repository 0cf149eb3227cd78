// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessProfile (the list of effect settings of a volume).
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        // The settings of that effect in this profile, or null when it has none.
        public T GetSetting<T>() where T : PostProcessEffectSettings
        {
            for (int i = 0; i < settings.Count; i++)
            {
                T s = settings[i] as T;
                if ((object)s != null) return s;
            }
            return null;
        }
    }
}
