/// <summary>
/// How displayed text changes: Instant, Tween, TweenUnscaled or Frozen.
/// </summary>
public enum TextChangeStyle
{
	Instant,
	Tween,
	TweenUnscaled,
	Frozen
}
