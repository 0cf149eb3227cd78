// Stand-in for UnityEngine.GameObject: a named, tagged, activatable node holding components, with the Transform as its first component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal string m_Tag = "Untagged";
        [NonSerialized] internal int m_Layer;
        // The scene a root object belongs to (children take their root's).
        [NonSerialized] internal SceneManagement.SceneData m_Scene;
        // The root of a loaded prefab: an asset in no scene, never active in a hierarchy (its copies are).
        [NonSerialized] internal bool m_IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name ?? "";
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.RegisterComponent(m_Transform);
            SceneManagement.SceneManager.AddRoot(SceneManagement.SceneManager.ActiveSceneData, this);
            EngineLoop.RegisterGameObject(this);
        }

        // Used by the cloner: an object that is not yet placed in a scene.
        internal GameObject(string name, bool unplaced)
        {
            m_Name = name ?? "";
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.RegisterComponent(m_Transform);
            EngineLoop.RegisterGameObject(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag, and null becomes Untagged. Unity throws when a tag
            // is not defined in its tag list, and its tag searches throw as well, where
            // FindGameObjectWithTag and FindGameObjectsWithTag here just find nothing.
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored as the layer. Unity accepts only 0 to 31 and logs an error for
            // other values.
            set { m_Layer = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_IsAsset)
                        return false;
                return true;
            }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
                return;
            List<GameObject> nodes = new List<GameObject>();
            CollectHierarchy(nodes);
            bool[] before = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
                before[i] = nodes[i].activeInHierarchy;
            m_ActiveSelf = value;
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

        // Depth first: this object, then its children in order.
        internal void CollectHierarchy(List<GameObject> into)
        {
            into.Add(this);
            List<Transform> children = m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
                children[i].m_GameObject.CollectHierarchy(into);
        }

        internal void OnBecameActive()
        {
            Component[] snapshot = m_Components.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.m_Destroyed || !m_ActiveSelf || !activeInHierarchy)
                    continue;
                c.Activate();
            }
        }

        internal void OnBecameInactive()
        {
            Component[] snapshot = m_Components.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.m_Destroyed)
                    continue;
                c.Deactivate();
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform))
                return m_Transform;
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent req = (RequireComponent)attr;
                foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null && !needed.IsAbstract)
                        AddComponent(needed);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            EngineLoop.RegisterComponent(c);
            if (activeInHierarchy)
                c.Activate();
            return c;
        }

        internal void AddClonedComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            EngineLoop.RegisterComponent(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            if (m_Destroyed)
                return null;
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            CollectComponents(typeof(T), list);
            return list.ToArray();
        }

        internal void CollectComponents<T>(Type type, List<T> into)
        {
            if (m_Destroyed)
                return;
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    into.Add((T)(object)c);
            }
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return null;
            Component c = GetComponent(type);
            if (c != null)
                return c;
            List<Transform> children = m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = children[i].m_GameObject;
                if (!includeInactive && !child.m_ActiveSelf)
                    continue;
                c = child.GetComponentInChildren(type, includeInactive);
                if (c != null)
                    return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }

        internal void CollectInChildren<T>(Type type, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            CollectComponents(type, into);
            List<Transform> children = m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = children[i].m_GameObject;
                if (!includeInactive && !child.m_ActiveSelf)
                    continue;
                child.CollectInChildren(type, includeInactive, into);
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T), false);
        }

        internal Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                Component c = go.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = DeliverMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the named method on every MonoBehaviour of this active object; true if one had it.
        internal bool DeliverMessage(string methodName, object value)
        {
            if (m_Destroyed || !activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour))
                    continue;
                if (MessageCache.CallWithValue(c, methodName, value))
                    received = true;
            }
            return received;
        }

        // ---- destruction ----

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            List<GameObject> nodes = new List<GameObject>();
            CollectHierarchy(nodes);
            bool[] wasActive = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
                wasActive[i] = nodes[i].activeInHierarchy;
            for (int i = 0; i < nodes.Count; i++)
                if (wasActive[i] && !nodes[i].m_Destroyed)
                    nodes[i].OnBecameInactive();
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject go = nodes[i];
                if (go.m_Destroyed)
                    continue;
                foreach (Component c in go.m_Components.ToArray())
                    c.DestroyComponentNow(false);
            }
            if ((object)m_Transform.m_Parent != null)
                m_Transform.m_Parent.m_Children.Remove(m_Transform);
            else
                SceneManagement.SceneManager.RemoveRoot(this);
            m_Transform.m_Parent = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].m_Destroyed = true;
                EngineLoop.UnregisterGameObject(nodes[i]);
            }
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            // The active scene's objects are looked at first, then those kept across scenes (DontDestroyOnLoad): a scene's
            // code finds its own scene's object where a kept one bears the same name.
            foreach (bool inActiveScene in new[] { true, false })
            foreach (GameObject go in EngineLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy || go.m_Name != parts[parts.Length - 1])
                    continue;
                if (inActiveScene != (go.m_Transform.root.m_GameObject.m_Scene == SceneManagement.SceneManager.ActiveSceneData))
                    continue;
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if ((object)t == null || t.m_GameObject.m_Name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && fromRoot && (object)t.m_Parent != null)
                    match = false;
                if (match)
                    return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.AllGameObjects())
                if (go.m_Tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineLoop.AllGameObjects())
                if (go.m_Tag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }
    }
}
