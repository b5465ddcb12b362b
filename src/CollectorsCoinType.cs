/**
 * @description	This class contains an enumeration of all different types of collectible coins. Since these coins will
 * be accessable and trackable to many different systems, it is good practice to share a constant set of type identifiers.
 */
public enum CollectorsCoinType
{
	/// <summary>
	/// The values are 0, 1 and 2, so Bronze is the default and comparisons order the coins from
	/// Bronze to Gold.
	/// </summary>
	Bronze, Silver, Gold
}
