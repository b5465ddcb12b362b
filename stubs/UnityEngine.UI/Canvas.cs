// Stand-in for UnityEngine.Canvas and UnityEngine.CanvasGroup (Unity engine): settings kept; nothing drawn. A CanvasGroup's interactable is honoured by Selectable.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_IgnoreParentGroups;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}
