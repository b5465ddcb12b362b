/*
 * Keeps one float setting in MKPlayerPrefs under key, with defaultValue as the fallback.
 */
using TorvaRa;

public class ObservablePrefFloat : ObservablePref<float>
{
    public ObservablePrefFloat() { }
    public ObservablePrefFloat(string key, float defaultValue = 0f) : base(key, defaultValue) { }

    protected override void LoadPref()
    {
        value = MKPlayerPrefs.GetFloat(key, defaultValue);
    }

    protected override void SavePref()
    {
        MKPlayerPrefs.SetFloat(key, value);
        MKPlayerPrefs.Save();
    }
}
