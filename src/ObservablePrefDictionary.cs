/*
 * A set of prefs of one kind that share a key prefix. Indexing by a name gives the pref stored
 * under prefix + name, created on first use with defaultValue as its fallback. Example: with
 * prefix "Q_", questTiers["Bake"] is the pref under key "Q_Bake".
 */
using System;
using System.Collections.Generic;

public class ObservablePrefDictionary<TPref, TValue> where TPref : ObservablePref<TValue>
{
    private readonly string prefix;
    private readonly TValue defaultValue;
    private readonly Dictionary<string, TPref> prefs = new Dictionary<string, TPref>();

    public ObservablePrefDictionary(string prefix, TValue defaultValue)
    {
        this.prefix = prefix;
        this.defaultValue = defaultValue;
    }

    public TPref this[string key]
    {
        get
        {
            TPref pref;
            if (!prefs.TryGetValue(key, out pref))
            {
                // TPref's (string key, TValue defaultValue) constructor, e.g. ObservablePrefInt's.
                pref = (TPref)Activator.CreateInstance(typeof(TPref), prefix + key, defaultValue);
                prefs[key] = pref;
            }
            return pref;
        }
    }
}
