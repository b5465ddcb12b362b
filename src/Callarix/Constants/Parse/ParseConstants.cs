/*
 * Constants used with Parse data: the keys of the load-screen text for default and synced data,
 * record field names, a PlayerPrefs key for the current data version, and a query limit of 1000.
 */
namespace Callarix.Constants.Parse
{
	public static class DefaultData
	{
		public const string LoadScreenDefaultDataText = "LoadScreenDefaultDataText";
		public const string LoadScreenSyncDataText = "LoadScreenSyncDataText";
	}

	public static class Keys
	{
		public const string ObjectId = "ObjectId";
		public const string UpdatedAt = "UpdatedAt";
		public const string IsUnlocked = "IsUnlocked";
		public const string UnlockCount = "UnlockCount";
	}

	public static class PlayerPrefs
	{
		public const string CurrentDataVersion = "parse_current_data_version";
	}

	public static class Query
	{
		public const int Limit = 1000;
	}
}
