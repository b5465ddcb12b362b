// The scene table: per scene name, the root objects and components it holds and the few fields a
// job needs set by hand. Blank placeholders fill the rest.
namespace Host
{
    public static class SceneTable
    {
        public static void Register()
        {
        }
    }
}
