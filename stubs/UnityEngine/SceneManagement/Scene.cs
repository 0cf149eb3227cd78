// Stand-in for UnityEngine.SceneManagement.Scene (and LoadSceneMode): a handle to a loaded scene, which holds its root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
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

        public int handle
        {
            get { return m_Data == null ? 0 : m_Data.m_Handle; }
        }

        public string name
        {
            get { return m_Data == null ? null : m_Data.m_Name; }
        }

        public string path
        {
            get { return m_Data == null ? null : "Assets/Scenes/" + m_Data.m_Name + ".unity"; }
        }

        public int buildIndex
        {
            get { return m_Data == null ? -1 : m_Data.m_BuildIndex; }
        }

        public bool isLoaded
        {
            get { return m_Data != null && m_Data.m_IsLoaded; }
        }

        public int rootCount
        {
            get { return m_Data == null ? 0 : m_Data.m_RootTransforms.Count; }
        }

        public bool IsValid()
        {
            return m_Data != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            if (m_Data != null)
                foreach (Transform t in m_Data.m_RootTransforms)
                    list.Add(t.m_GameObject);
            return list.ToArray();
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
            return handle;
        }
    }
}
