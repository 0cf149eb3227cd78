// Stand-in for UnityEngine.Transform: the hierarchy part (parent, children, Find, sibling order); positions are in Transform.Space.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_Parent != null)
                    t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
                throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
                return;
            if ((object)p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot make '" + name + "' a child of its own descendant.");
                return;
            }
            GameObject go = m_GameObject;
            List<GameObject> nodes = new List<GameObject>();
            go.CollectHierarchy(nodes);
            bool[] before = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
                before[i] = nodes[i].activeInHierarchy;
            WorldState world = worldPositionStays ? CaptureWorld() : default(WorldState);
            SetParentRaw(p);
            if (worldPositionStays)
                RestoreWorld(world);
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject node = nodes[i];
                if (node.m_Destroyed)
                    continue;
                bool now = node.activeInHierarchy;
                if (now == before[i])
                    continue;
                if (now)
                    node.OnBecameActive();
                else
                    node.OnBecameInactive();
            }
        }

        // Relinks without callbacks or position changes.
        internal void SetParentRaw(Transform p)
        {
            SceneManagement.SceneData scene = root.m_GameObject.m_Scene;
            if ((object)m_Parent != null)
                m_Parent.m_Children.Remove(this);
            else
                SceneManagement.SceneManager.RemoveRoot(m_GameObject);
            m_Parent = p;
            if ((object)p != null)
            {
                p.m_Children.Add(this);
                m_GameObject.m_Scene = null;
            }
            else
                SceneManagement.SceneManager.AddRoot(scene ?? SceneManagement.SceneManager.ActiveSceneData, m_GameObject);
        }

        internal bool IsChildOf(Transform parent)
        {
            for (Transform t = this; (object)t != null; t = t.m_Parent)
                if (ReferenceEquals(t, parent))
                    return true;
            return false;
        }

        public Transform Find(string n)
        {
            // A null name gives null in this stub, unlike Unity, which throws an
            // ArgumentNullException.
            if (n == null)
                return null;
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.m_Name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                    return null;
                current = next;
            }
            return current;
        }

        List<Transform> SiblingList()
        {
            if ((object)m_Parent != null)
                return m_Parent.m_Children;
            SceneManagement.SceneData scene = m_GameObject.m_Scene;
            return scene == null ? null : scene.m_RootTransforms;
        }

        void SetSiblingIndex(int index)
        {
            List<Transform> list = SiblingList();
            if (list == null)
                return;
            list.Remove(this);
            if (index < 0)
                index = 0;
            if (index > list.Count)
                index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public IEnumerator GetEnumerator()
        {
            return new ChildEnumerator(this);
        }

        sealed class ChildEnumerator : IEnumerator
        {
            readonly Transform m_Outer;
            int m_Index = -1;

            internal ChildEnumerator(Transform outer)
            {
                m_Outer = outer;
            }

            public object Current
            {
                get { return m_Outer.GetChild(m_Index); }
            }

            public bool MoveNext()
            {
                return ++m_Index < m_Outer.childCount;
            }

            public void Reset()
            {
                m_Index = -1;
            }
        }
    }
}
