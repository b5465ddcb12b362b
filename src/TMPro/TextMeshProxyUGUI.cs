using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// A proxy for the TextMeshPro TextMeshProUGUI object. This allows you to enter the reference data to the child, which is actually the one
    /// being rendered. This allows you to animate it using tools like DOTween.
    /// </summary>
    public class TextMeshProxyUGUI: TextMeshProUGUI
    {
        [SerializeField]
        private TextMeshProUGUI child;

        public TextMeshProUGUI Child { get { return child; } }

        /// <summary>
        /// Copies the text to the child each time vertices are marked dirty, so animated text
        /// reaches the rendered child.
        /// </summary>
        public override void SetVerticesDirty()
        {
            base.SetVerticesDirty();

            if (child != null)
            {
                child.text = text;

            }
        }
    }
}
