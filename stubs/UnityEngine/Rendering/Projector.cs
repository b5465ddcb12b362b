// Stand-in for UnityEngine.Projector (Unity engine): a component that can be switched on and off; nothing is projected.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
    }
}
