// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): a Selectable; the game sets none of its values.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
    }
}
