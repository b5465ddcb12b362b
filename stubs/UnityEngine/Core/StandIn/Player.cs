// Stand-in for the Unity player loop: the host drives frames, registers scene builders and picks the platform and data folder.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Player
    {
        private static string s_DataPath;

        // Called once per frame after Update, coroutines and Invoke timers, before LateUpdate (tween engines hook here).
        public static event Action OnUpdate;

        // Raised at the end of Reset() (tween engines drop their running tweens).
        public static event Action OnReset;

        // Application.persistentDataPath; created when first used.
        public static string DataPath
        {
            get => s_DataPath ?? (s_DataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            set { s_DataPath = value; PlayerPrefs.ClearCache(); }
        }

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
        public static string Version { get; set; } = "1.0.0";
        public static string Identifier { get; set; } = "com.callarix.game";
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // True once the game called Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // True while a scene builder runs (scripts added then wait for the build to finish).
        public static bool Building => Scenes.Building != null;

        public static void RegisterScene(string name, Action build) => Scenes.Register(name, build);

        // Loads a scene at once (Single mode): for the host's first scene and for tests.
        public static void LoadScene(string name) => Scenes.LoadNow(name, LoadSceneMode.Single);

        public static void LoadScene(string name, LoadSceneMode mode) => Scenes.LoadNow(name, mode);

        // One frame of 1/60 s.
        public static void Frame() => Frame(null);

        // One frame whose Update begins with the input (the host's tap), as the EventSystem handles
        // a touch in its Update: what it starts waits for the next frame, or for this frame's end.
        public static void Frame(Action input)
        {
            Time.Advance();
            InputFeed.BeginFrame();
            Scenes.ProcessPending();
            // As Unity's EarlyUpdate.UpdatePreloading: the waiters on a finished load go on before
            // the loaded scene's Start (EarlyUpdate.ScriptRunDelayedStartupFrame).
            Coroutines.Resume(Phase.Preloading);
            Lifecycle.RunStarts();

            int steps = 0;
            while (steps++ < 20 && Time.NextFixedStep())
            {
                Time.s_InFixedStep = true;
                try
                {
                    Lifecycle.RunUpdate("FixedUpdate");
                    Coroutines.Resume(Phase.FixedUpdate);
                }
                finally { Time.s_InFixedStep = false; }
            }

            Pointer.SendMouseEvents();
            if (input != null)
            {
                try { input(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Lifecycle.RunUpdate("Update");
            Coroutines.Resume(Phase.Update);
            Invoker.Run();
            RaiseOnUpdate();
            Lifecycle.RunUpdate("LateUpdate");
            Coroutines.Resume(Phase.EndOfFrame);
            World.ProcessDestroys();
        }

        // The app goes to the background (true) or comes back (false): OnApplicationPause / OnApplicationFocus.
        public static void Pause(bool paused)
        {
            if (paused) Lifecycle.MessageAll("OnApplicationFocus", false, true);
            Lifecycle.MessageAll("OnApplicationPause", paused, true);
            if (!paused) Lifecycle.MessageAll("OnApplicationFocus", true, true);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        private static void RaiseOnUpdate()
        {
            Action handlers = OnUpdate;
            if (handlers == null) return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Everything goes: objects (DontDestroyOnLoad and templates too), loaded scenes, time, coroutines,
        // timers, pending loads, scene events, cached resources and the PlayerPrefs cache. Registered builders
        // and OnUpdate subscribers stay.
        public static void Reset()
        {
            Scenes.Reset();
            Coroutines.Reset();
            Invoker.Reset();
            World.Reset();
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            SceneManager.ClearEvents();
            LayerMask.Reset();
            Time.Reset();
            InputFeed.Reset();
            QuitRequested = false;
            Action handlers = OnReset;
            if (handlers == null) return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
