// Stand-in for UnityEngine.Application (Unity engine): platform, version and folders come from StandIn.Player; OpenURL and Quit only log.
using System;
using System.IO;
using StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform => Player.Platform;
        /// <summary>
        /// In this stub this is always false, while Unity returns true when the game runs inside
        /// the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => Player.Version;
        public static string identifier => Player.Identifier;
        public static NetworkReachability internetReachability => Player.Reachability;
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath => Folder(Player.DataPath);
        public static string temporaryCachePath => Folder(Path.Combine(Player.DataPath, "Cache"));
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// In this stub the URL is only logged, while Unity hands it to the system to open, for
        /// example in the default browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        // Scripts get OnApplicationQuit; the host sees StandIn.Player.QuitRequested and stops.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (Player.QuitRequested) return;
            Player.QuitRequested = true;
            Lifecycle.MessageAll("OnApplicationQuit", null, false);
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        private static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
