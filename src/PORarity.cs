/*
 * Typed read/write view of "Rarity" rows, each a rarity name and a colour string. It offers a
 * capped full fetch and an incremental fetch by update time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("Rarity")]
public class PORarity : ParseObject  {

	public PORarity() {
	}

	[ParseFieldName("rarity")]
	public string Rarity
	{
		get { return GetProperty<string>("Rarity"); }
		set { SetProperty<string>(value, "Rarity"); }
	}

    /// <summary>
    /// The colour is kept as a plain string; nothing here parses it into a colour value.
    /// </summary>
    [ParseFieldName("colour")]
    public string Colour
    {
        get { return GetProperty<string>("Colour"); }
        set { SetProperty<string>(value, "Colour"); }
    }

    public static Task<IEnumerable<PORarity>> GetAllRarity()
    {
        ParseQuery<PORarity> parseQuery = new ParseQuery<PORarity>();

        var shopkinRaritys = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit);

        return shopkinRaritys.FindAsync();
    }

    /// <summary>
    /// Returns rows whose updatedAt is at or after syncDate, so a row updated exactly at that time
    /// comes back again. At most the shared query limit is returned.
    /// </summary>
    public static Task<IEnumerable<PORarity>> GetAllRaritySinceLastSync(DateTime syncDate)
    {
        ParseQuery<PORarity> parseQuery = new ParseQuery<PORarity>();

        parseQuery = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
