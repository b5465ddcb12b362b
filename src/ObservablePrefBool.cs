/*
 * Keeps one bool setting in MKPlayerPrefs under key; loading passes defaultValue as the fallback,
 * and every save writes the value and flushes it at once.
 */
using UnityEngine;

public class ObservablePrefBool : ObservablePref<bool>
{
    public ObservablePrefBool() : base() { }

    public ObservablePrefBool(string key, bool defaultValue = false)
        : base(key, defaultValue) { }

	override protected void LoadPref()
	{
		value = TorvaRa.MKPlayerPrefs.GetBool(key, defaultValue);
	}

	override protected void SavePref()
	{
		TorvaRa.MKPlayerPrefs.SetBool(key, value);
		TorvaRa.MKPlayerPrefs.Save();
	}
}
