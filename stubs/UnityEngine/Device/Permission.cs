// Stand-in for UnityEngine.Android.Permission (Unity engine) and the phone behind it, which asks for a permission at
// run time: one is held once the player allowed it. A request shows the system's prompt, which pauses the app while
// it is up, and the player allows. What the player allowed is kept with the app's data, as the phone keeps it.
using System.IO;
using System.Linq;

namespace UnityEngine.Android
{
    public static class Permission
    {
        static string Allowed => Path.Combine(Application.persistentDataPath, "permissions.txt");

        public static bool HasUserAuthorizedPermission(string permission)
        {
            return File.Exists(Allowed) && File.ReadAllLines(Allowed).Contains(permission);
        }

        public static void RequestUserPermission(string permission)
        {
            StandIn.Player.Pause(true);
            if (!HasUserAuthorizedPermission(permission))
                File.AppendAllLines(Allowed, new[] { permission });
            StandIn.Player.Pause(false);
        }
    }
}
