/*
 * Lets the player enter or change their name: OnShow prefills the field from PlayerController, and
 * UpdateName trims the input, checks it against the profanity filter, stores it uppercased, saves
 * preferences and calls the callback given to Show. Two reserved inputs act as debug commands
 * instead of names. Close clears the field and drops both callbacks, so each opening needs
 * Show(nameCallback, debugCallback) to wire them again.
 */
using TorvaRa;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TDAB;

public class EnterNamePanel : Panel
{
    [HeaderAttribute("Enter Name Panel Data")]
    [SerializeField] private TMP_InputField nameInputField;
    [SerializeField] private TextMeshProUGUI nameHeader;
    private bool _isActivated = false;

    private Action onNameUpdated;
    private Action onDebugCallback;



    protected override void OnShow()
    {
        base.OnShow();
        _isActivated = false;

        Debug.Log("Player name is " + PlayerController.Instance.PlayerName);

        if (string.IsNullOrEmpty(PlayerController.Instance.PlayerName))
        {
            nameInputField.text = string.Empty;
        }
        else
        {
            nameInputField.text = PlayerController.Instance.PlayerName;
        }
       

        // Set the caret position to the end of the text
        nameInputField.caretPosition = nameInputField.text.Length;
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public override void Close()
    {
        base.Close();

        CancelInput();

        // Dropped so a later plain Show() runs no callback left by an earlier caller.
        onNameUpdated = null;
        onDebugCallback = null;
    }

    private void ActivateInputField()
    {
        nameInputField.Select();
        _isActivated = true;
    }

    public void UpdateName()
    {
        string newName = nameInputField.text.Trim();

        Debug.Log("Update name " + newName + " thing " + nameInputField.text);
        bool isEmpty = true;
        foreach (var character in newName)
        {
            if (character != ' ')
            {
                isEmpty = false;
                break;
            }

        }

        if (isEmpty)
        {
            newName = string.Empty;

        }

       
        // One reserved code wipes the stored prefs and runs the debug callback, returning before
        // any name is saved.
        if (newName.Equals("Cr4ckl3sDATA", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            MKPlayerPrefs.ClearPrefs();
            DebugCallback();
            return;
        }
        else if (newName.Equals("Cr4ckl3sDEBUG", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            // The other toggles debug tools and replaces the name with a status text that is then
            // checked and saved like a name, so enabling stores DEBUGMODE: TRUE if the filter
            // accepts it.
            DebugTools.DebugEnabled = !DebugTools.DebugEnabled;
            newName = "DebugMode: " + DebugTools.DebugEnabled;
        }

        // Check returning false rejects the name; rejected and empty names are stored as empty and
        // the header falls back to the default title.
        if (string.IsNullOrEmpty(newName) || ProfanityFilter.Check(newName.ToLower()) == false)
        {
            newName = string.Empty;
            nameHeader.SetText(LocalizationManager.GetTermTranslation("My Callarix"));
            Debug.Log("Name set to empty. Profanity? " + ProfanityFilter.Check(newName.ToLower()));
        }
        else
        {
            var translatedName = LocalizationManager.GetTermTranslation(ScriptLocalization.Collection_Title.PlayersTitleFormat);
            // When the format term is missing the header keeps its previous text.
            if (string.IsNullOrEmpty(translatedName))
            {
                Debug.Log("Unable to get Term Translation for name. Might Already be English");
            }
            else
            {
                nameHeader.SetText(string.Format(translatedName, newName.ToUpper()));
            }
        }

        // Stored uppercased in every branch, so an input of " ana " ends up as ANA.
        PlayerController.Instance.PlayerName = newName.ToUpper();

        PlayerController.Instance.SavePreferences();

        nameInputField.text = string.Empty;

        if (onNameUpdated != null)
        {
            onNameUpdated();
        }
    }

    public void CancelInput()
    {
        nameInputField.text = string.Empty;
    }

    public void Show(System.Action nameCallback, System.Action debugCallback)
    {
        // Stored before Show() so they are in place by the time a name is submitted.
        onNameUpdated = nameCallback;
        onDebugCallback = debugCallback;

        Show();
    }

    private void DebugCallback()
    {
        if (onDebugCallback != null)
        {
            onDebugCallback();
        }
    }

    
}
