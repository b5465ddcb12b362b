
/// <summary>
/// Xml Game settings.
/// Database containing information about a minigame, like the number of coins that each game should give after every game.
/// </summary>
public class GameSetting {
	/// <summary>
	/// Per-game data. CoinSpawnCount and CoinChances are parallel arrays, used as values and
	/// weights when picking a coin count.
	/// </summary>
	public Scenes Game;
	public int RoundTime;
	public int twoCoinScore;
	public int threeCoinScore;
	public int[] CoinSpawnCount;
	public float[] CoinChances;
}
