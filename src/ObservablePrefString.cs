/*
 * Keeps one string setting in MKPlayerPrefs under key, with defaultValue as the fallback.
 */
using TorvaRa;

public class ObservablePrefString : ObservablePref<string>
{
    public ObservablePrefString() { }
    public ObservablePrefString(string key, string defaultValue = "") : base(key, defaultValue) { }

    protected override void LoadPref()
    {
        value = MKPlayerPrefs.GetString(key, defaultValue);
    }

    protected override void SavePref()
    {
        MKPlayerPrefs.SetString(key, value);
        MKPlayerPrefs.Save();
    }
}
