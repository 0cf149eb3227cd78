// Stand-in for UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaProxy: there is no Java VM here, so these are plain holders: a field reads what was set on it (else "" for a string, a new plain object for an object, or the default), and a call runs nothing and answers the same way.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Dictionary<string, object>> s_Statics = new Dictionary<string, Dictionary<string, object>>();
        readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            // Any class name is taken and no constructor runs, whereas Unity throws when the Java
            // class can't be found.
            m_ClassName = className;
        }

        internal static T Answer<T>(Dictionary<string, object> fields, string name)
        {
            object value;
            if (fields != null && name != null && fields.TryGetValue(name, out value) && value is T)
                return (T)value;
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }

        internal Dictionary<string, object> Statics
        {
            get
            {
                lock (s_Statics)
                {
                    Dictionary<string, object> d;
                    if (!s_Statics.TryGetValue(m_ClassName ?? "", out d))
                    {
                        d = new Dictionary<string, object>();
                        s_Statics[m_ClassName ?? ""] = d;
                    }
                    return d;
                }
            }
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(null, methodName);
        }

        public T Get<T>(string fieldName)
        {
            return Answer<T>(m_Fields, fieldName);
        }

        public void Set<T>(string fieldName, T val)
        {
            m_Fields[fieldName] = val;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(null, methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(Statics, fieldName);
        }

        /// <summary>
        /// Frees nothing, as no Java reference is held; Unity's Dispose releases it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            javaInterfaceName = javaInterface;
        }
    }
}
