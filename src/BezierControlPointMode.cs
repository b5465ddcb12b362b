/// <summary>
/// Three control-point modes; Free is zero, the default for an unset field.
/// </summary>
public enum BezierControlPointMode
{
    Free, Aligned, Mirrored
}
