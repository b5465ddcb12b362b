/*
 * Keeps one enum setting in MKPlayerPrefs under key, stored as its int value, with defaultValue
 * as the fallback.
 */
using System;
using TorvaRa;

public class ObservablePrefEnum<TEnum> : ObservablePref<TEnum> where TEnum : struct, Enum
{
    public ObservablePrefEnum() { }
    public ObservablePrefEnum(string key, TEnum defaultValue) : base(key, defaultValue) { }

    protected override void LoadPref()
    {
        int stored = MKPlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue));
        value = (TEnum)Enum.ToObject(typeof(TEnum), stored);
    }

    protected override void SavePref()
    {
        MKPlayerPrefs.SetInt(key, Convert.ToInt32(value));
        MKPlayerPrefs.Save();
    }
}
