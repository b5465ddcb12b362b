/*
 * Lets the player enter a name. Enabling the screen fills the input field with the saved player
 * name and puts the caret at its end. UpdateName validates the text, updates the header and saves
 * the name in upper case through PlayerController. Two reserved names act as commands instead of
 * ordinary names.
 */
using UnityEngine;
using UnityEngine.UI;
using TorvaRa;
using TDAB;
using PolyAndCode.UI;

public class UI_Name_Screen : MonoBehaviour 
{
    [SerializeField]
    private InputField nameInputField;

    [SerializeField]
    private BasicTextUpdater nameHeader;

    private bool _isActivated;
    /// <summary>
    /// Sentinel value: CaretPosition only looks for the caret object while this stays -1000.
    /// </summary>
    private float caret = -1000;

    private void OnEnable()
    {
        _isActivated = false;

        Debug.Log("Player name is " + PlayerController.Instance.PlayerName);

        if(string.IsNullOrEmpty(PlayerController.Instance.PlayerName))
            nameInputField.text = string.Empty;
        else
            nameInputField.text = PlayerController.Instance.PlayerName;

        nameInputField.caretPosition = nameInputField.text.Length;
    }

    private void Update()
    {
    }

    private void ResetPanelPosition(string input)
    {
        GameObject panel = gameObject.transform.FindChild("UI_EnterName_Tint").gameObject;
        panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public void CaretPosition()
    {
        if (caret == -1000)
        {
            GameObject inputCaret = GameObject.Find("UI_EnterName_NameInputField Input Caret");

            if (inputCaret != null)
            {
                Vector3 caretPosition = inputCaret.transform.position;
                inputCaret.transform.position = caretPosition;
            }
        }
    }

    private void ActivateInputField()
    {
        nameInputField.Select();
        _isActivated = true;
    }

    public void UpdateName()
    {
        string name = nameInputField.text.Trim();
        Debug.Log("Update name " + name + " thing " + nameInputField.text);

        // After Trim, this also turns an all-space name into an empty string.
        bool isEmpty = true;
        foreach (char c in name)
        {
            if (c != ' ') isEmpty = false;
        }
        if (isEmpty)
        {
            name = string.Empty;
        }

        // One reserved name clears stored preferences and returns before anything is saved or the
        // field is cleared. The other toggles debug mode and then saves a status line such as
        // "DebugMode: True" as the name.
        if(name.Equals("Cr4ckl3sDATA", System.StringComparison.OrdinalIgnoreCase))
        {
            MKPlayerPrefs.ClearPrefs();
            return;
        }

        if(name.Equals("Cr4ckl3sDEBUG", System.StringComparison.OrdinalIgnoreCase))
        {
            DebugTools.DebugEnabled = !DebugTools.DebugEnabled;
            name = "DebugMode: " + DebugTools.DebugEnabled;
        }

        // Empty names and names for which ProfanityFilter.Check returns false are both stored as
        // an empty name, and the header falls back to the default title term.
        if (string.IsNullOrEmpty(name) || !ProfanityFilter.Check(name.ToLower()))
        {
            name = string.Empty;
            nameHeader.SetText(I2.Loc.LocalizationManager.GetTermTranslation("My Callarix"));
            Debug.Log("Name set to empty. Profanity? " + ProfanityFilter.Check(name.ToLower()));
        }
        else
        {
            nameHeader.SetText(string.Format(I2.Loc.LocalizationManager.GetTermTranslation("Collection/Title/PlayersTitleFormat"), name.ToUpper()));
        }

        // The saved name is upper-cased, so "Ann" is stored and shown as "ANN".
        PlayerController.Instance.PlayerName = name.ToUpper();
        PlayerController.Instance.SavePreferences();
        nameInputField.text = string.Empty;
    }

    public void CancelInput()
    {
        nameInputField.text = string.Empty;
    }
}
