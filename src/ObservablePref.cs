/*
 * An Observable kept in TorvaRa.MKPlayerPrefs under key. The constructor loads the saved value,
 * or defaultValue when nothing is saved; it writes nothing, so the default stays a fallback until
 * the value is set or Save is called. Every set of Value saves it.
 */
public abstract class ObservablePref<T> : Observable<T>
{
    protected string key;
    protected T defaultValue;

    protected ObservablePref() { }

    protected ObservablePref(string key, T defaultValue)
    {
        this.key = key;
        this.defaultValue = defaultValue;
        LoadPref();
    }

    protected abstract void LoadPref();

    protected abstract void SavePref();

    /// <summary>Writes the current value, even when it is still the default.</summary>
    public void Save()
    {
        if (key != null)
        {
            SavePref();
        }
    }

    protected override void OnValueSet()
    {
        Save();
    }
}
