// Stand-in for UnityEngine.ScriptableObject: a data object (made by Resources.Load from a .json file; Awake and OnEnable run on creation).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.RegisterOther(so);
            MessageCache.Call(so, "Awake");
            MessageCache.Call(so, "OnEnable");
            return so;
        }

    }
}
