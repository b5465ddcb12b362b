/// <summary>
/// Spline walk modes Once, Loop and PingPong, numbered 0 to 2.
/// </summary>
public enum SplineWalkerMode
{
	Once,
	Loop,
	PingPong
}
