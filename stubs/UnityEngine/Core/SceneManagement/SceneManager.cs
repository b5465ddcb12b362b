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

        public static Scene GetSceneAt(int index) => new Scene(Scenes.Loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(Scenes.ByName(name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Scenes.RequestLoad(sceneName, mode, false);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(ByIndex(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Scenes.RequestLoad(sceneName, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(ByIndex(sceneBuildIndex), mode);

        public static AsyncOperation UnloadSceneAsync(string sceneName) => Scenes.RequestUnload(Scenes.ByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Scenes.RequestUnload(Scenes.ByName(Scenes.NameOf(sceneBuildIndex)));
        public static AsyncOperation UnloadSceneAsync(Scene scene) => Scenes.RequestUnload(scene.m_Data);

        private static string ByIndex(int index)
        {
            string name = Scenes.NameOf(index);
            if (name == null) Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + index);
            return name;
        }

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
