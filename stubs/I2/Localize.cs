// Stand-in for I2 Localization's Localize component (I2.Loc, Inter Illusion): puts its term's translation into the object's text component.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        // Sets the term and localizes at once, even while disabled.
        public void SetTerm(string primary)
        {
            if (!string.IsNullOrEmpty(primary)) mTerm = primary;
            Apply();
        }

        void OnEnable()
        {
            OnLocalize();
        }

        // Localizes when enabled on an active object (called again when the language changes).
        internal void OnLocalize()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            Apply();
        }

        // A missing translation leaves the text as it is.
        void Apply()
        {
            string translation = LocalizationManager.GetTermTranslation(mTerm);
            if (translation == null) return;
            var tmp = GetComponent<TMP_Text>();
            if (tmp != null)
            {
                tmp.text = translation;
                return;
            }
            var text = GetComponent<Text>();
            if (text != null) text.text = translation;
        }
    }
}
