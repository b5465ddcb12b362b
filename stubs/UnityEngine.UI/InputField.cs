// Stand-in for UnityEngine.UI.InputField (Unity UI): keeps its text and caret (StandIn.TextField).
namespace UnityEngine.UI
{
    public class InputField : StandIn.TextField
    {
    }
}
