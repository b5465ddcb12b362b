/*
 * A string-keyed dictionary of saved values, as MKAndroidPrefs builds it when it moves a legacy
 * save file into the prefs.
 */
using System.Collections.Generic;

public class XMLDictionary : Dictionary<string, object>
{
}
