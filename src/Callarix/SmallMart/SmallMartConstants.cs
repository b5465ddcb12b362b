/*
 * Tuning values and names for SmallMart: gameplay timings and distances, bag times and coin reward
 * bounds stored as enum numbers, camera layer names, and collision object names.
 */
namespace Callarix.SmallMart
{
	public static class GameProperties
	{
		public const float DRAG_LENGTH = 15f;
		public const float SHOW_RESULTS_DELAY = 0.25f;
		public const float END_GAME_TIME = 5f;
		public const float SCREEN43_HEIGHT = 768f;
		public const float OFFSCREEN_OFFSET = 500f;
		/// <summary>
		/// The tread runs from x 6.4 to x 19.7, a span of 13.3 units.
		/// </summary>
		public const float CONVEYOR_TREAD_ORIGIN_X = 6.4f;
		public const float CONVEYOR_TREAD_END_X = 19.7f;
		public const float JUMP_OFFSCREEN_HEIGHT = 0.075f;
		public const float JUMP_INIT_HEIGHT = 2f;
		public const float JUMP_DURATION = 0.5f;
	}

	public enum ShopkinBagTimes
	{
		/// <summary>
		/// These numbers are read by casting, for example (int)ShopkinBagTimes.TIME_7 is 200.
		/// </summary>
		TIME_10 = 50,
		TIME_7 = 200,
		TIME_5 = 400
	}

	public static class ShopkinCameraLayers
	{
		public const string DEFAULT = "Shopkin";
		public const string DRAW_ON_TOP = "DrawOnTop";
	}

	public enum ShopkinCoinRewards
	{
		/// <summary>
		/// The bounds are read by casting too: (int)COINS_MIN is 3 and (int)COINS_MAX is 6.
		/// </summary>
		COINS_MIN = 3,
		COINS_MAX = 6
	}

	public static class ShopkinCollisions
	{
		public const string GROUND = "Ground";
		public const string EDGE_FRONT = "Edge Collider";
		public const string EDGE_BACK = "Edge Collider Back";
		public const string FACE = "Face";
	}
}
