/// <summary>
/// A touch made up by code instead of the screen; InputHelper keeps the last one it made.
/// </summary>
public class TouchCreator
{
}
