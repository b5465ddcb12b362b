/*
 * Provides a simple drop-down: clicking toggles a scroll view of option children. Selecting an
 * option by index copies that child's label text and styling into the current-selection display,
 * closes the view and invokes an int callback. Labels may be TextMeshPro or legacy Text, and the
 * display switches to the matching object. On enable it selects the index of the current
 * localisation language.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_CustomDropDown : MonoBehaviour
{
    [SerializeField] private ScrollRect scrollView;
    [SerializeField] private GameObject scrollViewContent;
    [SerializeField] private TextMeshProUGUI currentSelection_tmp;
    [SerializeField] private Text currentSelection_basic;
    [SerializeField] private Shadow currentSelection_basic_shadow;
    [SerializeField] private Outline currentSelection_basic_outline;
    [SerializeField] private IntEvent callback;

    public int indexThing = 0;

    private bool viewOpen = false;

    [System.Serializable]
    public class IntEvent : UnityEvent<int> { }

    public void OnClick()
    {
        if (!viewOpen)
        {
            OpenScrollView();
        }
        else
        {
            CloseScrollView();
        }
    }

    /// <summary>
    /// Option children must follow the language list's order for this index to pick the right one.
    /// </summary>
    protected void OnEnable()
    {
        var i = 0;
        foreach (var language in I2.Loc.LocalizationManager.GetAllLanguages(true))
        {
            if (I2.Loc.LocalizationManager.CurrentLanguage == language)
            {
                SetSelectedItem(i);
                break;
            }
            i++;
        }
    }

    public void OpenScrollView()
    {
        scrollView.verticalNormalizedPosition = 1;
        scrollView.gameObject.SetActive(true);
        viewOpen = true;
    }

    public void CloseScrollView()
    {
        scrollView.gameObject.SetActive(false);
        viewOpen = false;
    }

    /// <summary>
    /// Walks the content's children to the one at index; an out-of-range index changes nothing and
    /// skips the callback. A TMP label wins when a child has both kinds, and the callback runs
    /// after the view has closed.
    /// </summary>
    public void SetSelectedItem(int index)
    {
        var i = 0;
        foreach (Transform child in scrollViewContent.transform)
        {
            if (i == index)
            {
                if (child.GetComponentInChildren<TextMeshProUGUI>() != null)
                {
                    OnElementSelected(child.GetComponentInChildren<TextMeshProUGUI>());
                }
                else
                {
                    OnElementSelected(child.GetComponentInChildren<Text>());
                }

                callback.Invoke(index);
                break;
            }

            i++;
        }
    }

    /// <summary>
    /// Copies colour, text, font, size and style, plus outline and shadow effects when the source
    /// has them. Effects the source lacks are disabled so a previous selection's effects do not
    /// linger.
    /// </summary>
    protected void OnElementSelected(Text basicText)
    {
        currentSelection_tmp.gameObject.SetActive(false);
        currentSelection_basic.gameObject.SetActive(true);
        currentSelection_basic.color = basicText.color;
        currentSelection_basic.text = basicText.text;
        currentSelection_basic.font = basicText.font;
        currentSelection_basic.fontSize = basicText.fontSize;
        currentSelection_basic.fontStyle = basicText.fontStyle;

        var outline = basicText.GetComponent<Outline>();
        if (outline != null)
        {
            currentSelection_basic_outline.effectColor = outline.effectColor;
            currentSelection_basic_outline.effectDistance = outline.effectDistance;
            currentSelection_basic_outline.enabled = true;
        }
        else
        {
            currentSelection_basic_outline.enabled = false;
        }

        // Outline derives from Shadow, so only a plain Shadow is taken.
        var shadow = System.Array.Find(basicText.gameObject.GetComponents<Shadow>(), s => !(s is Outline));
        if (shadow != null)
        {
            currentSelection_basic_shadow.effectColor = shadow.effectColor;
            currentSelection_basic_shadow.effectDistance = shadow.effectDistance;
            currentSelection_basic_shadow.enabled = true;
        }
        else
        {
            currentSelection_basic_shadow.enabled = false;
        }

        
        
        CloseScrollView();
    }

    /// <summary>
    /// Copies text, font, size and style only; the display's colour is left as it was.
    /// </summary>
    protected void OnElementSelected(TextMeshProUGUI tmpText)
    {
        currentSelection_tmp.gameObject.SetActive(true);
        currentSelection_basic.gameObject.SetActive(false);
        currentSelection_tmp.text = tmpText.text;
        currentSelection_tmp.font = tmpText.font;
        currentSelection_tmp.fontSize = tmpText.fontSize;
        currentSelection_tmp.fontStyle = tmpText.fontStyle;
        CloseScrollView();
    }
}
