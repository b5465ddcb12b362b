// Stand-in for the Fingers gesture library's core types (DigitalRubyShared, Digital Ruby) that the project's own GestureTypes.cs names; they hold nothing.
namespace DigitalRubyShared
{
    // A gesture recognizer (named by the project's GestureRecognizerUpdated delegate).
    public class GestureRecognizer
    {
    }

    // One touch seen by a recognizer (named by the project's GestureRecognizerUpdated delegate).
    public struct GestureTouch
    {
    }
}
