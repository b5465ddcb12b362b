// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled; holds the script lifecycle state.
using StandIn;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;        // Awake ran
        internal bool m_OnEnabled;     // OnEnable ran and OnDisable has not yet
        internal bool m_Started;       // Start ran (or is running)

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
