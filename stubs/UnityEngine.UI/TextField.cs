// Stand-in helper (no Unity counterpart): the text field that UnityEngine.UI.InputField and TMPro.TMP_InputField
// share here: the text typed, and the caret kept within it.
using UnityEngine;
using UnityEngine.UI;

namespace StandIn
{
    public abstract class TextField : Selectable
    {
        [SerializeField] private string m_Text = string.Empty;
        private int m_CaretPosition;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                m_CaretPosition = Mathf.Min(m_CaretPosition, m_Text.Length);
            }
        }

        public int caretPosition
        {
            get { return m_CaretPosition; }
            set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
        }
    }
}
