/*
 * Plain data holder for one level's coin totals, with the row's object id, a nullable update time
 * and a formatted string form of that time.
 */
using System;
using UnityEngine;

public class XmlLevel {

    public string ObjectId;
	public DateTime? UpdatedAt;

    public int LevelID;
	public int TotalCoins;
	public int CulmulativeCoins;
	
	public XmlLevel() {
	}

	public string UpdatedAtString
	{
		get
		{
			// A null UpdatedAt gives an empty string through null + string.Empty. Otherwise the
			// time is formatted with milliseconds, e.g. 09:05:03.250 becomes "...T09:05:03.250".
			return UpdatedAt != null ? UpdatedAt.Value.ToString ("yyyy-MM-ddTHH:mm:ss.fff") : UpdatedAt + string.Empty;
		}
	}

	public override string ToString ()
	{
		return "LEVEL: ObjectId = " + ObjectId + ", UpdatedAt = " + UpdatedAt;
	}
}
