using System.Collections;
using UnityEngine;

public class TutorialStateWelcomeBack : TutorialState
{
    /// <summary>
    /// Runs the State
    /// </summary>
    public override void RunState()
    {
        
    }

    /// <summary>
    /// Just a simple coroutine that waits for a frame, allowing us to stop the tutorial without problems
    /// </summary>
    /// <returns></returns>
    private IEnumerator SkipState()
    {
        // Waits to the end of the frame and nothing more.
        yield return new WaitForEndOfFrame();
    }
}
