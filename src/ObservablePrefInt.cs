/*
 * Backs an integer preference with MKPlayerPrefs, reading the value under key with defaultValue as
 * fallback, and writing then saving it on every save.
 */
using TorvaRa;

public class ObservablePrefInt : ObservablePref<int>
{
    public ObservablePrefInt() { }
    public ObservablePrefInt(string key, int defaultValue = 0) : base(key, defaultValue) { }

    protected override void LoadPref()
    {
        value = MKPlayerPrefs.GetInt(key, defaultValue);
    }

    protected override void SavePref()
    {
        MKPlayerPrefs.SetInt(key, value);
        MKPlayerPrefs.Save(true);
    }
}
