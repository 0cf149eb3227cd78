// Stand-in for UnityEngine.Shader (a shader asset held by its name; the global properties set are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();
        private static int s_GlobalMaximumLOD = int.MaxValue;

        public static int globalMaximumLOD { get { return s_GlobalMaximumLOD; } set { s_GlobalMaximumLOD = value; } }

        // Nothing is drawn, so every shader can run.
        public bool isSupported { get { return true; } }

        public static void SetGlobalVector(string name, Vector4 value) { lock (s_Globals) s_Globals[name] = value; }
        public static void SetGlobalFloat(string name, float value) { lock (s_Globals) s_Globals[name] = value; }
        public static void SetGlobalTexture(string name, Texture value) { lock (s_Globals) s_Globals[name] = value; }
    }
}
