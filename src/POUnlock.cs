/*
 * Typed read/write view of rows of the server class "unlock". Each row holds a level id and five
 * integer counts, one per rarity category. A full fetch and an incremental fetch are both limited
 * to 1000 rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

/// <summary>
/// The server class name here is lowercase and must match the server's name exactly.
/// </summary>
[ParseClassName("unlock")]
public class POUnlock : ParseObject  {

	public POUnlock() {
	}

	[ParseFieldName("levelID")]
	public int LevelID
	{
		get { return GetProperty<int>("LevelID"); }
		set { SetProperty<int>(value, "LevelID"); }
	}

    [ParseFieldName("limitedEdition")]
    public int LimitedEdition
	{
		get { return GetProperty<int>("LimitedEdition"); }
		set { SetProperty<int>(value, "LimitedEdition"); }
	}

    [ParseFieldName("rare")]
    public int Rare
    {
        get { return GetProperty<int>("Rare"); }
        set { SetProperty<int>(value, "Rare"); }
    }
    
    /// <summary>
    /// The stored key is used as spelled; the accessors refer to it only through this attribute.
    /// </summary>
    [ParseFieldName("brirezasExclusive")]
    public int BrirezasExclusive
    {
        get { return GetProperty<int>("BrirezasExclusive"); }
        set { SetProperty<int>(value, "BrirezasExclusive"); }
    }

    [ParseFieldName("ultraRare")]
    public int UltraRare
    {
        get { return GetProperty<int>("UltraRare"); }
        set { SetProperty<int>(value, "UltraRare"); }
    }

    [ParseFieldName("common")]
    public int Common
    {
        get { return GetProperty<int>("Common"); }
        set { SetProperty<int>(value, "Common"); }
    }

    public static Task<IEnumerable<POUnlock>> GetAllUnlocks()
    {
        ParseQuery<POUnlock> parseQuery = new ParseQuery<POUnlock>();

        // Uses a literal limit of 1000 rather than the shared query limit constant, so changing
        // that constant does not affect these queries.
        var shopkinUnlocks = parseQuery.Limit(1000);

        return shopkinUnlocks.FindAsync();
    }

    /// <summary>
    /// Rows updated at or after syncDate are returned, with the same literal 1000-row cap.
    /// </summary>
    public static Task<IEnumerable<POUnlock>> GetAllUnlocksSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POUnlock> parseQuery = new ParseQuery<POUnlock>();

        parseQuery = parseQuery.Limit(1000).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
