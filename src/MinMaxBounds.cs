/// <summary>
/// Plain serializable pair of float bounds; nothing keeps min below max.
/// </summary>
[System.Serializable]
public class MinMaxBounds
{
	public float min;
	public float max;
}
