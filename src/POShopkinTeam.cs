/*
 * Typed read/write view of "ShopkinTeam" rows, each holding a team name string. It offers a capped
 * full fetch and an incremental fetch of rows updated at or after a sync time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("ShopkinTeam")]
public class POShopkinTeam : ParseObject  {

	public POShopkinTeam() {
	}

	[ParseFieldName("team")]
	public string Team
	{
		get { return GetProperty<string>("Team"); }
		set { SetProperty<string>(value, "Team"); }
	}

    public static Task<IEnumerable<POShopkinTeam>> GetAllShopkinTeams()
    {
        ParseQuery<POShopkinTeam> parseQuery = new ParseQuery<POShopkinTeam>();

        var shopkinTeams = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit);

        return shopkinTeams.FindAsync();
    }

    /// <summary>
    /// Rows updated exactly at syncDate are included again because the filter uses &gt;=.
    /// </summary>
    public static Task<IEnumerable<POShopkinTeam>> GetAllShopkinTeamsSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POShopkinTeam> parseQuery = new ParseQuery<POShopkinTeam>();

        parseQuery = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
