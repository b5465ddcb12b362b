// Stand-in for UnityEngine.SystemInfo (Unity engine): describes a typical Android phone.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string graphicsDeviceVendor => "ARM";
    }
}
