/// <summary>
/// Holds a gem count and a key count together as one value.
/// </summary>
public struct Special
{
	public int gems;
	public int keys;
}
