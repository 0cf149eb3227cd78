// Stand-in for UnityEngine.ScriptableObject: a data object made with CreateInstance (Awake and OnEnable run on creation).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.RegisterOther(so);
            MessageCache.Call(so, "Awake");
            MessageCache.Call(so, "OnEnable");
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
