/*
 * Typed read/write view of "Level" rows, each holding a level id, a coin total and a cumulative
 * coin count. Queries fetch one level by id, all levels up to the shared limit, or the levels
 * updated at or after a sync time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("Level")]
public class POLevel : ParseObject  {

	public POLevel() {
	}

	[ParseFieldName("levelID")]
	public int LevelID
	{
		get { return GetProperty<int>("LevelID"); }
		set { SetProperty<int>(value, "LevelID"); }
	}
    
    [ParseFieldName("totalCoins")]
    public int TotalCoins
    {
        get { return GetProperty<int>("TotalCoins"); }
        set { SetProperty<int>(value, "TotalCoins"); }
    }

    /// <summary>
    /// The stored key must match the server spelling exactly; renaming either side alone breaks the
    /// mapping.
    /// </summary>
    [ParseFieldName("culmulativeCoins")]
    public int CulmulativeCoins
    {
        get { return GetProperty<int>("CulmulativeCoins"); }
        set { SetProperty<int>(value, "CulmulativeCoins"); }
    }

    /// <summary>
    /// Filters on the stored key "levelID". FirstAsync returns one row when several share an id and
    /// faults the task when none matches.
    /// </summary>
    public static Task<POLevel> GetTotalCoinsForLevel(int level)
    {
        ParseQuery<POLevel> parseQuery = new ParseQuery<POLevel>();

        var levelInformation = parseQuery.WhereEqualTo("levelID", level);

        return levelInformation.FirstAsync();
    }

    public static Task<IEnumerable<POLevel>> GetAllLevels()
    {
        ParseQuery<POLevel> parseQuery = new ParseQuery<POLevel>();

        var shopkinLevels = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit);

        return shopkinLevels.FindAsync();
    }

    /// <summary>
    /// Uses &gt;= on updatedAt, so a row updated exactly at syncDate is included again. The shared
    /// limit still caps the result count.
    /// </summary>
    public static Task<IEnumerable<POLevel>> GetAllLevelsSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POLevel> parseQuery = new ParseQuery<POLevel>();

        parseQuery = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
