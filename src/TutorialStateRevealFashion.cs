public class TutorialStateRevealFashion : TutorialState
{
    /// <summary>
    /// Runs the State
    /// </summary>
    public override void RunState()
    {
        // The step only runs the base behaviour.
        base.RunState();

    }
}
