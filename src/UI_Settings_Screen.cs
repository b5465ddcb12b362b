/*
 * Mirrors the stored music and sound-effect settings into two toggles, writes toggle changes back
 * and saves preferences, shows the game version, opens a contact page chosen by the current
 * language, and hands purchase restoring to the purchase manager.
 */
using UnityEngine;
using TorvaRa;
using TMPro;

public class UI_Settings_Screen : MonoBehaviour 
{
	[SerializeField]
    private UI_TouchToggleButton _musicToggle;

	[SerializeField]
    private UI_TouchToggleButton _sfxToggle;

	[SerializeField]
	private TextMeshProUGUI versionText;

    const string contactURL_ENG = "http://www.toymaker.example/about/contact";
    const string contactURL_JPN = "http://jp-distributor.example/contact/";

    void Start()
    {
        // Start runs once per object, so the toggles are filled from the audio settings only the
        // first time the screen becomes active.
        _musicToggle.isOn = MKAudioManager.MusicEnabled;
        _sfxToggle.isOn = MKAudioManager.SoundEffectsEnabled;

        // The version gets a "v " prefix, so a version of 1.2 shows as "v 1.2".
        versionText.text = "v " + Callarix.Constants.General.CurrentGameVersion;
    }

    void Update()
    {

    }

    /// <summary>
    /// Applies the isOn value and saves preferences.
    /// </summary>
    public void OnMusicToggle(bool isOn)
    {
        MKAudioManager.MusicEnabled.Value = isOn;
        PlayerController.Instance.SavePreferences();
    }

    public void OnSfxToggle(bool isOn)
    {
        // Same order as music: set the value first, then save.
        MKAudioManager.SoundEffectsEnabled.Value = isOn;
        PlayerController.Instance.SavePreferences();
    }

    public void OnClickHelp()
    {

		// Japanese uses its own contact page; every other language uses the default one.
		if(I2.Loc.LocalizationManager.CurrentLanguage  == "Japanese")
		{
			Application.OpenURL(contactURL_JPN);
		}
		else
		{
        	Application.OpenURL(contactURL_ENG);
		}
    }

    public void OnClickRestorePurchases()
    {
        MKIAPManager.RestorePurchases();
    }
}
