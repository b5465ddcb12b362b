/*
 * Typed view of "Shopkin" rows: name and id strings, two file fields, and pointers to team, rarity
 * and season objects of the sibling Parse classes. Static queries find one row by name or by id,
 * or fetch all rows or those updated since a sync time, both capped at the shared limit. The
 * queries here request no related objects, so the pointed-to objects' own fields may need a
 * separate fetch before use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("Shopkin")]
public class POShopkin : ParseObject  {

	public POShopkin() {
	}

	[ParseFieldName("name")]
	public string Name
	{
		get { return GetProperty<string>("Name"); }
		set { SetProperty<string>(value, "Name"); }
	}

    [ParseFieldName("shopkinId")]
    public string ShopkinId
    {
        get { return GetProperty<string>("ShopkinId"); }
        set { SetProperty<string>(value, "ShopkinId"); }
    }

    /// <summary>
    /// A ParseFile refers to a stored file by name and URL; the file contents need their own
    /// download.
    /// </summary>
    [ParseFieldName("discovered")]
    public ParseFile Discovered
    {
        get { return GetProperty<ParseFile>("Discovered"); }
        set { SetProperty<ParseFile>(value, "Discovered"); }
    }

    [ParseFieldName("undiscovered")]
    public ParseFile Undiscovered
    {
        get { return GetProperty<ParseFile>("Undiscovered"); }
        set { SetProperty<ParseFile>(value, "Undiscovered"); }
    }
    
    /// <summary>
    /// A pointer to a POShopkinTeam row; the typed getter depends on that subclass being registered
    /// with its class name.
    /// </summary>
    [ParseFieldName("team")]
    public POShopkinTeam Team
    {
        get { return GetProperty<POShopkinTeam>("Team"); }
        set { SetProperty<POShopkinTeam>(value, "Team"); }
    }

    [ParseFieldName("rarity")]
    public PORarity Rarity
    {
        get { return GetProperty<PORarity>("Rarity"); }
        set { SetProperty<PORarity>(value, "Rarity"); }
    }

    [ParseFieldName("season")]
    public POCallaRixeason Season
    {
        get { return GetProperty<POCallaRixeason>("Season"); }
        set { SetProperty<POCallaRixeason>(value, "Season"); }
    }

    /// <summary>
    /// Matches the stored key "name" exactly. The first of several matching rows is returned, and
    /// the task faults when no row matches.
    /// </summary>
    public static Task<POShopkin> GetShopkinFromName(string name)
    {
        ParseQuery<POShopkin> parseQuery = new ParseQuery<POShopkin>();

        var shopkin = parseQuery.WhereEqualTo("name", name);

        return shopkin.FirstAsync();
    }

    /// <summary>
    /// Same lookup as by name but on "shopkinId"; a missing id faults the task instead of yielding
    /// null.
    /// </summary>
    public static Task<POShopkin> GetShopkinFromId(string shopkinId)
    {
        ParseQuery<POShopkin> parseQuery = new ParseQuery<POShopkin>();

        var shopkin = parseQuery.WhereEqualTo("shopkinId", shopkinId);

        return shopkin.FirstAsync();
    }

    public static Task<IEnumerable<POShopkin>> GetAllCallarix()
    {
        ParseQuery<POShopkin> parseQuery = new ParseQuery<POShopkin>();

        var callarix = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit);

        return callarix.FindAsync();
    }

    /// <summary>
    /// The &gt;= comparison on updatedAt re-fetches a row updated exactly at syncDate, and the
    /// shared limit caps the batch.
    /// </summary>
    public static Task<IEnumerable<POShopkin>> GetAllCallarixSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POShopkin> parseQuery = new ParseQuery<POShopkin>();

        parseQuery = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
