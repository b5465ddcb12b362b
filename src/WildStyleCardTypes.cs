/// <summary>
/// Card pair identifiers Pair1 to Pair11, and a matched or unmatched status.
/// </summary>
public enum WildStyleCardPairType
{
	Pair1,
	Pair2,
	Pair3,
	Pair4,
	Pair5,
	Pair6,
	Pair7,
	Pair8,
	Pair9,
	Pair10,
	Pair11
}

public enum WildStyleCardStatus
{
	Unmatched,
	Matched
}
