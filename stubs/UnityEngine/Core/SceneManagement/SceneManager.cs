// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are built by code the host registers (StandIn.Player.RegisterScene).
using StandIn;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => Scenes.Loaded.Count;

        public static Scene GetActiveScene() => new Scene(Scenes.Active);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Scenes.RequestLoad(sceneName, mode, false);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Scenes.RequestLoad(sceneName, mode, true);

        public static AsyncOperation UnloadSceneAsync(Scene scene) => Scenes.RequestUnload(scene.m_Data);

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) => Raise(() => sceneLoaded?.Invoke(scene, mode));
        internal static void RaiseSceneUnloaded(Scene scene) => Raise(() => sceneUnloaded?.Invoke(scene));
        internal static void RaiseActiveSceneChanged(Scene previous, Scene next) => Raise(() => activeSceneChanged?.Invoke(previous, next));

        internal static void ClearEvents()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }

        private static void Raise(System.Action a)
        {
            try { a(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }
}
