// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled (OnEnable/OnDisable).
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;
        // True between a delivered OnEnable and its OnDisable.
        [NonSerialized] internal bool m_EnableDelivered;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_Destroyed || (object)m_GameObject == null || !m_Awoken)
                    return;
                if (value)
                {
                    if (m_GameObject.activeInHierarchy)
                        DeliverEnable();
                }
                else
                    DeliverDisable();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_EnableDelivered && !m_Destroyed; }
        }

        internal override void Activate()
        {
            base.Activate();
            if (m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy)
                DeliverEnable();
        }

        internal override void Deactivate()
        {
            DeliverDisable();
        }

        void DeliverEnable()
        {
            if (m_EnableDelivered)
                return;
            m_EnableDelivered = true;
            MonoBehaviour mb = this as MonoBehaviour;
            if ((object)mb != null && !mb.m_Started)
                EngineLoop.QueueStart(mb);
            MessageCache.Call(this, "OnEnable");
        }

        void DeliverDisable()
        {
            if (!m_EnableDelivered)
                return;
            m_EnableDelivered = false;
            OnDisabledInternal();
            MessageCache.Call(this, "OnDisable");
        }

        internal virtual void OnDisabledInternal()
        {
        }
    }
}
