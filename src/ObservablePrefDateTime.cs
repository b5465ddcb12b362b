/*
 * Keeps one date and time in MKPlayerPrefs under key, with defaultValue as the fallback.
 */
using System;
using TorvaRa;

public class ObservablePrefDateTime : ObservablePref<DateTime>
{
    public ObservablePrefDateTime() { }
    public ObservablePrefDateTime(string key, DateTime defaultValue) : base(key, defaultValue) { }

    protected override void LoadPref()
    {
        value = MKPlayerPrefs.GetDate(key, defaultValue);
    }

    protected override void SavePref()
    {
        MKPlayerPrefs.SetDate(key, value);
        MKPlayerPrefs.Save();
    }
}
