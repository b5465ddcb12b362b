/*
 * Singleton UI container, found lazily in the scene, that places child transforms on a canvas at
 * viewport positions and destroys every child when the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.Bowling
{
    public class BowlingUI : InGameUI
    {
        private static BowlingUI _instance;
        public static BowlingUI Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<BowlingUI>();
                }
                return _instance;
            }
        }

        [SerializeField] private RectTransform canvasRect;

        private RectTransform rect;

        void Awake()
        {
            rect = GetComponent<RectTransform>();
        }

        void OnDisable()
        {
            foreach(Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }

        public void AddChild(Transform child, Vector3 viewPortPos)
        {
            // Maps viewport 0..1 to units centred on the canvas: with a canvas 1000 wide, x = 0.25
            // gives 250 - 500 = -250, and x = 0.5 gives 0.
            Vector2 pos = new Vector2(viewPortPos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x / 2f,
                viewPortPos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y / 2f);
            // The scale is reset after reparenting so the child keeps unit size under this
            // transform.
            child.SetParent(transform);
            child.localScale = Vector3.one;
            child.localPosition = pos;
        }
    }
}
