/*
 * Provides one layer on which transient effects are parented above the UI. Each effect is placed
 * at a screen point, and all of them are destroyed when the layer is disabled or ClearEffects
 * runs.
 */
using UnityEngine;

namespace Callarix
{
    public class UI_InGameEffects : MonoBehaviour
    {
        static UI_InGameEffects _instance;
        public static UI_InGameEffects Instance
        {
            get
            {
                // Found in the scene on first access and cached afterwards; stays null if none
                // exists.
                if (_instance == null)
                {
                    _instance = GameObject.FindObjectOfType<UI_InGameEffects>();
                }
                return _instance;
            }
        }
        
        [SerializeField] RectTransform canvasRect;
        RectTransform rect;

        private void Awake()
        {
            rect = GetComponent<RectTransform>();
        }

        private void OnDisable()
        {
            // Disabling the layer destroys every effect so none remain when it is shown again.
            ClearEffects();
        }

        public void ClearEffects()
        {
            foreach(Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Parent the child given to this object for effects that should appear on top of the UI
        /// </summary>
        /// <param name="child"></param>
        /// <param name="screenPosition"></param>
        public void AddChild(Transform child, Vector2 screenPosition)
        {
            Vector2 localPoint;
            // The screen point is mapped into the parent's local space using the UI camera. The
            // child must be a RectTransform, because its anchoredPosition is set through a cast.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, screenPosition, Singleton<PanelManager>.Instance.UICamera, out localPoint);
            child.SetParent(transform);
            child.localScale = Vector3.one;
            (child as RectTransform).anchoredPosition = localPoint;
        }
    }
}
