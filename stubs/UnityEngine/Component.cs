// Stand-in for UnityEngine.Component: the base of everything attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Forwards lookups, tag and messaging calls to its GameObject. Awake is sent only once, on
    /// first activation. Destruction can deactivate the component first, sends OnDestroy only if
    /// Awake was sent, marks it destroyed and removes it from its GameObject's component list and
    /// from EngineLoop.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool m_Awoken;

        internal override bool IsAlive
        {
            get { return !m_Destroyed && (object)m_GameObject != null; }
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        internal override string GetName()
        {
            return (object)m_GameObject == null ? m_Name : m_GameObject.m_Name;
        }

        internal override void SetName(string value)
        {
            if ((object)m_GameObject == null)
                m_Name = value;
            else
                m_GameObject.m_Name = value;
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        // Called when the object becomes active in the hierarchy (or on add to an active object).
        internal virtual void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                MessageCache.Call(this, "Awake");
            }
        }

        // Called when the object stops being active in the hierarchy.
        internal virtual void Deactivate()
        {
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            DestroyComponentNow(true);
        }

        internal virtual void DestroyComponentNow(bool deactivate)
        {
            if (m_Destroyed)
                return;
            if (deactivate)
                Deactivate();
            if (m_Awoken)
                MessageCache.Call(this, "OnDestroy");
            m_Destroyed = true;
            OnDestroyedInternal();
            if ((object)m_GameObject != null)
                m_GameObject.m_Components.Remove(this);
            EngineLoop.UnregisterComponent(this);
        }

        internal virtual void OnDestroyedInternal()
        {
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, value, options);
        }

    }
}
