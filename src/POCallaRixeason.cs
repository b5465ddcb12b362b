/*
 * Maps the server class "CallaRixeason" to a typed Parse object with one integer season field. It
 * offers a full fetch capped at the shared query limit, and an incremental fetch of rows whose
 * updatedAt is at or after a given sync time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("CallaRixeason")]
public class POCallaRixeason : ParseObject  {

	public POCallaRixeason() {
	}

	/// <summary>
	/// The attribute ties the C# property to the stored key "season"; the accessors pass the
	/// property name, and the SDK resolves it through this mapping.
	/// </summary>
	[ParseFieldName("season")]
	public int Season
	{
		get { return GetProperty<int>("Season"); }
		set { SetProperty<int>(value, "Season"); }
	}

    public static Task<IEnumerable<POCallaRixeason>> GetAllCallaRixeasons()
    {
        ParseQuery<POCallaRixeason> parseQuery = new ParseQuery<POCallaRixeason>();

        var callaRixeasons = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit);

        return callaRixeasons.FindAsync();
    }

    /// <summary>
    /// The comparison is &gt;=, so a row updated exactly at syncDate is fetched again; rows beyond
    /// the shared limit are not returned.
    /// </summary>
    public static Task<IEnumerable<POCallaRixeason>> GetAllCallaRixeasonsSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POCallaRixeason> parseQuery = new ParseQuery<POCallaRixeason>();

        parseQuery = parseQuery.Limit(Callarix.Constants.Parse.Query.Limit).WhereGreaterThanOrEqualTo("updatedAt", syncDate);

        return parseQuery.FindAsync();
    }
}
