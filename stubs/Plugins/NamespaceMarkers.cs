// Stand-in for plugins the game only imports (Kakera image picker, SmartLocalization, PolyAndCode recyclable scroll, MiniJSON): one empty type per namespace so the `using` lines resolve.
namespace Kakera
{
    // Namespace marker: the game uses no Kakera type.
    public class Unimgpicker
    {
    }
}

namespace SmartLocalization
{
    // Namespace marker: the game uses no SmartLocalization type.
    public class LanguageManager
    {
    }
}

namespace PolyAndCode.UI
{
    // Namespace marker: the game uses no PolyAndCode type.
    public class RecyclableScrollRect
    {
    }
}

namespace MiniJSON
{
    // Namespace marker: the game uses no MiniJSON member.
    public static class Json
    {
    }
}
