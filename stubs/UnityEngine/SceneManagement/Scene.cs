// Stand-in for UnityEngine.SceneManagement.Scene (and LoadSceneMode): a handle to a loaded scene, which holds its root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Single is the only mode in this stub, while Unity also defines Additive, which loads a
        /// scene alongside the ones already open.
        /// </summary>
        Single = 0
    }

    // The scene's own record: name, build index and root objects in order.
    internal sealed class SceneData
    {
        internal int m_Handle;
        internal string m_Name;
        internal int m_BuildIndex;
        internal bool m_IsLoaded;
        internal readonly List<Transform> m_RootTransforms = new List<Transform>();
    }

    public struct Scene
    {
        internal readonly SceneData m_Data;

        internal Scene(SceneData data)
        {
            m_Data = data;
        }

        public string name
        {
            get { return m_Data == null ? null : m_Data.m_Name; }
        }

        public int buildIndex
        {
            get { return m_Data == null ? -1 : m_Data.m_BuildIndex; }
        }

        public bool IsValid()
        {
            return m_Data != null;
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return ReferenceEquals(lhs.m_Data, rhs.m_Data);
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return !ReferenceEquals(lhs.m_Data, rhs.m_Data);
        }

        public override bool Equals(object other)
        {
            return other is Scene && this == (Scene)other;
        }

        public override int GetHashCode()
        {
            return m_Data == null ? 0 : m_Data.m_Handle;
        }
    }
}
