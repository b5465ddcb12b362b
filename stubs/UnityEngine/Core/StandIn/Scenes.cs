// Stand-in for the Unity engine's internals: the registered scene builders, the loaded scenes and the queued loads/unloads.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    internal static class Scenes
    {
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly List<string> s_BuildOrder = new List<string>();
        internal static readonly List<SceneData> Loaded = new List<SceneData>();
        private static SceneData s_Active;
        private static SceneData s_DontDestroy;

        private sealed class Pending
        {
            public string name;
            public LoadSceneMode mode;
            public SceneData unload;
            public AsyncOperation op;
        }
        private static readonly List<Pending> s_Pending = new List<Pending>();

        // The scene whose builder is running (new objects go there; their scripts wait).
        internal static SceneData Building { get; private set; }

        // Objects the builder moved to DontDestroyOnLoad: their scripts wait for the build too.
        internal static readonly HashSet<GameObject> BuiltKeepers = new HashSet<GameObject>();

        // Before any load, objects live in an untitled scene.
        internal static SceneData Active
        {
            get
            {
                if (s_Active == null)
                {
                    s_Active = new SceneData("") { isLoaded = true };
                    Loaded.Add(s_Active);
                }
                return s_Active;
            }
        }

        internal static SceneData DontDestroy => s_DontDestroy ?? (s_DontDestroy = new SceneData("DontDestroyOnLoad") { isLoaded = true });

        internal static IEnumerable<SceneData> AllWithObjects()
        {
            foreach (SceneData s in Loaded.ToArray()) yield return s;
            if (s_DontDestroy != null) yield return s_DontDestroy;
        }

        internal static void Register(string name, Action build)
        {
            if (!s_Builders.ContainsKey(name)) s_BuildOrder.Add(name);
            s_Builders[name] = build;
        }

        private static string Clean(string name) =>
            name != null && (name.Contains("/") || name.EndsWith(".unity")) ? Path.GetFileNameWithoutExtension(name) : name;

        internal static bool Exists(string name) => name != null && s_Builders.ContainsKey(Clean(name));

        internal static void LogUnknown(string name)
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\n" +
                           "To add a scene to the build settings use the menu File->Build Settings...");
        }

        // Queued for the start of the next frame, as Unity loads on the next frame.
        internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode, bool async)
        {
            if (name == null) return null;
            if (!Exists(name)) { LogUnknown(name); return null; }
            var p = new Pending { name = Clean(name), mode = mode, op = async ? new AsyncOperation() : null };
            s_Pending.Add(p);
            return p.op;
        }

        internal static AsyncOperation RequestUnload(SceneData scene)
        {
            // Unity refuses to unload the last loaded scene and logs a warning. Here that scene is
            // queued like any other, so after it goes no scene is loaded until Active makes a new
            // untitled one.
            if (scene == null || !scene.isLoaded || !Loaded.Contains(scene))
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            var p = new Pending { unload = scene, op = new AsyncOperation() };
            s_Pending.Add(p);
            return p.op;
        }

        internal static void ProcessPending()
        {
            foreach (Pending p in s_Pending.ToArray())
            {
                // A held operation is passed over while later ones in the queue still complete. In
                // Unity, loads queued behind one with allowSceneActivation false wait for it.
                if (p.op != null && !p.op.allowSceneActivation)
                    continue;
                s_Pending.Remove(p);
                if (p.unload != null) Unload(p.unload);
                else LoadNow(p.name, p.mode);
                p.op?.Finish();
            }
        }

        internal static SceneData LoadNow(string name, LoadSceneMode mode)
        {
            name = Clean(name);
            if (!s_Builders.TryGetValue(name, out Action build)) { LogUnknown(name); return null; }
            if (mode == LoadSceneMode.Single)
                foreach (SceneData old in Loaded.ToArray()) Unload(old);

            var data = new SceneData(name) { buildIndex = s_BuildOrder.IndexOf(name) };
            Loaded.Add(data);
            SceneData previous = s_Active;
            if (mode == LoadSceneMode.Single || s_Active == null) s_Active = data;
            Build(data, build);
            if (s_Active == data) SceneManager.RaiseActiveSceneChanged(new Scene(previous), new Scene(data));
            SceneManager.RaiseSceneLoaded(new Scene(data), mode);
            return data;
        }

        // Builder, then placeholders, then Awake/OnEnable of everything active.
        private static void Build(SceneData data, Action build)
        {
            SceneData outer = Building;
            data.building = true;
            Building = data;
            try
            {
                build?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Building = outer;
            }
            var keepers = new List<GameObject>(BuiltKeepers);
            Placeholders.FillScene(data, keepers);
            BuiltKeepers.Clear();
            data.building = false;
            data.isLoaded = true;
            var roots = new List<GameObject>(data.roots);
            roots.AddRange(keepers);
            foreach (GameObject root in roots)
                if (!root.m_Destroyed && root.activeInHierarchy) Lifecycle.Activate(root);
        }

        internal static void Unload(SceneData data)
        {
            foreach (GameObject root in data.roots.ToArray()) World.DestroyNow(root);
            data.roots.Clear();
            data.isLoaded = false;
            Loaded.Remove(data);
            if (s_Active == data) s_Active = Loaded.Count > 0 ? Loaded[0] : null;
            if (data.name != "" || data.buildIndex >= 0) SceneManager.RaiseSceneUnloaded(new Scene(data));
        }

        // Destroys everything, DontDestroyOnLoad objects too; the registered builders stay.
        internal static void Reset()
        {
            s_Pending.Clear();
            foreach (SceneData s in AllWithObjects())
                foreach (GameObject root in s.roots.ToArray()) World.DestroyNow(root);
            Loaded.Clear();
            s_Active = null;
            s_DontDestroy = null;
            Building = null;
            BuiltKeepers.Clear();
        }
    }
}
