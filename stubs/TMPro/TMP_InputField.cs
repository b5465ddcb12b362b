// Stand-in for TMPro.TMP_InputField (TextMesh Pro): keeps its text and caret (StandIn.TextField).
namespace TMPro
{
    public class TMP_InputField : StandIn.TextField
    {
    }
}
