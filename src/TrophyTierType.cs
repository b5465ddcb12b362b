/// <summary>
/// Trophy tiers in order, from Bronze (0) to Ultimate (3).
/// </summary>
public enum TrophyTierType
{
	Bronze,
	Silver,
	Gold,
	Ultimate
}
