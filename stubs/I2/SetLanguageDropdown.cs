// Stand-in for I2 Localization's language-list component (I2.Loc, Inter Illusion): a list's choice (its index
// among the table's languages) becomes the current language.
using UnityEngine;

namespace I2.Loc
{
    public class SetLanguageDropdown : MonoBehaviour
    {
        public void OnValueChanged(int index)
        {
            LocalizationManager.CurrentLanguage = LocalizationManager.GetAllLanguages()[index];
        }
    }
}
