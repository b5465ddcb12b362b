/*
 * Acts as the app-wide controller that lives across scene loads. On initialization it builds and
 * loads the data managers and restores review-prompt state. The Load* methods check the target,
 * record where the player came from and run one scene-swap coroutine, which a transition flag
 * keeps to a single swap at a time. Pausing works through time scale and audio, optionally after a
 * real-time delay. Finishing a round updates player stats, music, the end panel, analytics and
 * quests. A simple UI lock lets tutorials keep chosen objects usable while everything else is
 * blocked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TorvaRa;
using UnityEngine.EventSystems;
using Callarix;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class MasterController : PersistentSingleton<MasterController>
{
    public const string lastSettingsSyncDate = "last_settings_sync_date";

    public EventSystem EventSystem;
    public InGameMessage inGameMessage;
    public AnnouncementManager announcementManager;

    protected UnlockManager unlockManager;
    protected ShopkinManager shopkinManager;
    protected SettingsManager settingsManager;
    protected ParseController parseController;

    public Scenes currentGame;
    public bool GamePaused { get; protected set; }
    [SerializeField]
    AudioClip loadingMusic;
    [SerializeField]
    AudioClip[] completeMusic;

    public Observable<Boolean> MusicEnabled { get { return MKAudioManager.MusicEnabled; } }
    public Observable<Boolean> SoundEnabled { get { return MKAudioManager.SoundEffectsEnabled; } }

    private Scenes lastPlayedGame;
    private Scenes lastPlayedStreet = Scenes.MainStreet;
    private Scenes lastPlayedScene = Scenes.MainStreet;
    public bool firstRunHub = true;

    private bool isTransitioning = false;

    private Observable<DateTime> lastReviewRequest;
    private Observable<int> reviewRequestCount;
    [SerializeField]
    private int maxReviewRequests = 3;

    private List<UnityEngine.Object> unlockedUI = new List<UnityEngine.Object>();
    [SerializeField]
    private bool isUILocked = false;

    private int overworldHubVisitCount = 0;

    public bool IsTransitioning
    {
        get { return isTransitioning; }
    }

    public ParseController ParseController
    {
        get { return parseController; }
    }

    public ShopkinManager ShopkinManager
    {
        get { return shopkinManager; }
    }

    public UnlockManager UnlockManager
    {
        get { return unlockManager; }
    }

    public SettingsManager SettingsManager
    {
        get { return settingsManager; }
    }

    public GlobalSettings GlobalSettings
    {
        get { return settingsManager.globalSettings; }
    }

    public Scenes LastPlayedGame
    {
        get { return lastPlayedGame; }
    }

    public Scenes LastPlayedStreet
    {
        get { return lastPlayedStreet; }
    }

    public Scenes LastPlayedScene
    {
        get { return lastPlayedScene; }
    }

    public Observable<DateTime> LastReviewRequest
    {
        get { return lastReviewRequest; }

        set { lastReviewRequest = value; }
    }

    public Observable<int> ReviewRequestCount
    {
        get { return reviewRequestCount; }

        set { reviewRequestCount = value; }
    }

    public bool CanRequestReview
    {
        // True only when fewer than maxReviewRequests prompts were shown, the last was over three
        // days ago, and this is not the first hub run; for example count 2 with the last prompt
        // four days ago gives true, and the stored default of DateTime.MinValue lets the first
        // prompt through.
        get { return reviewRequestCount.Value < maxReviewRequests && lastReviewRequest.Value.AddDays(3) < DateTime.Now && !firstRunHub; }
    }

    public int OverworldHubVisitCount
    {
        get { return overworldHubVisitCount; }
        set { overworldHubVisitCount = value; }
    }

    public Action OnStartSceneLoad;

    /// <summary>
    /// Order matters here: preferences and audio come up first, the managers are constructed before
    /// any Load call, and UpdateBlindBoxProgress runs only after settings are loaded because it
    /// reads the unlock threshold from them.
    /// </summary>
    protected override void Initialize()
    {
        unlockedUI = new List<UnityEngine.Object>();

        MKLog.Log("Initialized MasterController", "green");

        Application.targetFrameRate = Mathf.RoundToInt(60);
        // With the 60 fps target this gives a physics step of 1/60, about 0.0167 seconds.
        Time.fixedDeltaTime = 1 / (float)Application.targetFrameRate;

        MKPlayerPrefs.Init();
        PlayerController.Instance.LoadPreferences();
        MKAudioManager.Init();

        parseController = new ParseController();
        settingsManager = new SettingsManager();
        unlockManager = new UnlockManager();
        shopkinManager = new ShopkinManager();

        settingsManager.Load();
        shopkinManager.Load();
        unlockManager.Initialise();

        UpdateBlindBoxProgress();

        // These values are kept in stored prefs under these keys, so the review limits persist
        // between sessions.
        lastReviewRequest = new ObservablePrefDateTime("LastReviewRequest", DateTime.MinValue);
        reviewRequestCount = new ObservablePrefInt("ReviewRequestCount", 0);

        // Loading music is started here only when the app opens on the update scene; later scenes
        // get it from LoadScene.
        if (SceneManager.GetActiveScene().name == "UpdateScene")
            MKAudioManager.PlayMusic(loadingMusic, autoDestroy: true, fadeType: MKAudioManager.FadeTypes.FadeOutFadeIn);

        MKPlayerPrefs.AddKeyChangeListener(OnKeysChanged);
    }

    private void Start()
    {
        unlockManager.ActivateStarterPack();
    }

    private float lastTime = 0;

    void OnApplicationPause(bool pauseStatus)
    {
        // Converts the seconds since the previous pause event into hours, for example 1800 seconds
        // adds 0.5 hours.
        Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_TotalHoursPlayed, (Time.time - lastTime) / 3600);
        Debug.Log("Adding: " + (Time.time - lastTime) + " | LastTime: " + Time.time);
        lastTime = Time.time;
    }

    string currentScene = string.Empty;
    public string CurrentScene { get { return currentScene; } }

    /// <summary>
    /// Swaps the active scene for the named one and records game as the current scene id; a call
    /// made while another swap is running exits without doing anything.
    /// </summary>
    IEnumerator LoadScene(string scene, Scenes game)
    {
        OnStartSceneLoad?.Invoke();

        if (isTransitioning)
            yield break;

        if (StoreSettingsController.IsGame(game))
            CallarixAnalytics.MiniGameBegan(game.ToString());
        
        isTransitioning = true;

        bool playTransitionScene = false;
        // The transition panel shows only when leaving a known scene for a different one, so loads
        // from Scenes.None and reloads of the same game skip it.
        if (currentGame == Scenes.None)
        {
            playTransitionScene = false;
        }
        else
        {
            playTransitionScene = currentGame != game;
        }

        SceneTransitionPanel sceneTransitionPanel = Singleton<PanelManager>.Instance.GetPanel<SceneTransitionPanel>();
        if (playTransitionScene)
        {
            sceneTransitionPanel.Show();

            // Tutorial triggers fire only when a transition is shown, exit before enter, and only
            // for scenes StoreSettingsController counts as games.
            if (Singleton<TutorialManager>.Instance.IsTutorialActive)
            {
                if (StoreSettingsController.IsGame(currentGame))
                {
                    Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGameExited);
                }

                if (StoreSettingsController.IsGame(game))
                {
                    Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGameEntered);
                }
            }
        }

        MKAudioManager.StopSounds();
        MKAudioManager.PlayMusic(loadingMusic, 0.2f, 1.0f, true, MKAudioManager.FadeTypes.FadeOutFadeIn);

        int sceneCount = SceneManager.sceneCount;
        Scene unloadScene = SceneManager.GetActiveScene();

        // The old scene is unloaded and unused assets are released before the new scene loads, so
        // the two are never held in memory together.
        AsyncOperation unload = SceneManager.UnloadSceneAsync(unloadScene);

        yield return unload;

        Resources.UnloadUnusedAssets();
        GC.Collect();

        currentGame = game;
        currentScene = scene;

        AsyncOperation newScene = SceneManager.LoadSceneAsync(scene);

        yield return newScene;

        // For My Collection the panel is left open here.
        if (playTransitionScene && game != Scenes.MyCollection) //Always transition with fade for My Collection entrance
        {
            sceneTransitionPanel.Close();
        }

        isTransitioning = false;
    }

    /// <summary>
    /// Reloads the active scene by name without the panel, music or tutorial steps that LoadScene
    /// performs, and shares the same transition guard.
    /// </summary>
    IEnumerator ReloadScene()
    {
        if (isTransitioning)
            yield break;

        isTransitioning = true;

        MKAudioManager.StopSounds();

        AsyncOperation async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        yield return async;

        isTransitioning = false;
    }

    public void LoadGame(Scenes game)
    {
        //Make sure the game is actually a loadable game before trying to load it.
        if (!StoreSettingsController.IsGame(game)) return;

        lastPlayedScene = game;
        lastPlayedGame = game;
        // Game scenes are named "Callarix_" followed by the enum name.
        StartCoroutine(LoadScene("Callarix_" + game, game));
    }

    public void LoadStreet(Scenes street)
    {
        //Make sure the street is actually a loadable street before trying to load it.
        if (!StoreSettingsController.IsStreet(street)) return;

        lastPlayedScene = street;
        lastPlayedStreet = street;
        StartCoroutine(LoadScene("Callarix_" + street, street));
    }

    public void LoadScene(Scenes scene)
    {
        // Shopville is the one scene whose name has no "Callarix_" prefix.
        if (scene == Scenes.Shopville)
            StartCoroutine(LoadScene(scene.ToString(), scene));
        else
            StartCoroutine(LoadScene("Callarix_" + scene, scene));
    }

    public void LoadCafe(Scenes cafe)
    {
        if (cafe != Scenes.Cafe) return;
        lastPlayedScene = cafe;
        // The cafe clears the remembered street, so no street is recorded while the player is in
        // it.
        lastPlayedStreet = Scenes.None;
        StartCoroutine(LoadScene("Callarix_" + cafe, cafe));
    }

    public void LoadMyCollection(Scenes myCollection)
    {
        if (myCollection != Scenes.MyCollection) return;
        // Records the scene the player came from, so the way back out of My Collection is known.
        lastPlayedScene = currentGame;
        lastPlayedStreet = Scenes.MyCollection;
        StartCoroutine(LoadScene("Callarix_" + myCollection, myCollection));
    }

    public void LoadHubStageTwo(string SceneName)
    {
        // Passing Scenes.None means the next load from this scene will not show the transition
        // panel.
        StartCoroutine(LoadScene(SceneName, Scenes.None));
    }

    public void ReturnToHub()
    {
        MKLog.Log("Return to Hub");
        Callarix.GameController gameController = FindObjectOfType<Callarix.GameController>();
        if (gameController != null)
        {
            gameController.StopGame();
        }

        StartCoroutine(ReturnToHubIE());
    }

    IEnumerator ReturnToHubIE()
    {
        // Waits 0.3 seconds of scaled time after stopping the game before the hub loads.
        yield return new WaitForSeconds(0.3f);
        ToggleHubButtonStates(true);
        StartCoroutine(LoadScene("Shopville", Scenes.None));
    }

    public void RestartScene()
    {
        // Because currentGame equals the target, this reload runs without the transition panel.
        LoadGame(currentGame);
    }

    public IEnumerator RestartSceneIE()
    {
        MKAudioManager.StopAll();
        yield return new WaitForSecondsRealtime(0.3f); //Wait for end gameplay noise to finish
        StartCoroutine(ReloadScene());
    }

    public void StartGame(Scenes game)
    {
        ResumeGame();
    }

    /// <summary>
    /// Pausing is skipped when a running GameController says it is not pausable; with no
    /// GameController in the scene pausing is allowed.
    /// </summary>
    public void PauseGame(float delay = 0.0f)
    {
        GameController gameController = FindObjectOfType<GameController>();
        if (gameController != null && !gameController.IsPausable) return;

        if (!GamePaused)
        {
            if (delay > 0.0f)
            {
                StartCoroutine(OnGamePaused(delay, true));
            }
            else
            {
                OnGamePaused(true);
            }
        }
    }

    public void ResumeGame(float delay = 0.0f)
    {
        if (delay > 0.0f)
        {
            StartCoroutine(OnGamePaused(delay, false));
        }
        else
        {
            OnGamePaused(false);
        }
    }

    /// <summary>
    /// Setting timeScale to 0 freezes scaled time and physics, so anything that must still run
    /// while paused needs real-time waits.
    /// </summary>
    void OnGamePaused(bool paused)
    {
        GamePaused = paused;
        if (GamePaused)
        {
            Time.timeScale = 0;
            MKAudioManager.PauseAll(0.25f);

            TutorialHand hand = FindObjectOfType<TutorialHand>();
            if (hand != null)
            {
                hand.InstantHide();
            }
        }
        else
        {
            MKAudioManager.ResumeAll(0.5f);
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// GamePaused is set before the wait, so a PauseGame call during the delay finds the game
    /// already paused and does nothing; the real-time wait still finishes while timeScale is 0.
    /// </summary>
    IEnumerator OnGamePaused(float delay, bool paused)
    {
        if (!GamePaused) yield return 0;
        GamePaused = paused;
        yield return new WaitForSecondsRealtime(delay);
        OnGamePaused(paused);
    }

    public void CompleteGame(Scenes game, int coinScore, ShopkinRendererController.RendererCharacter character, int totalScore = -1)
    {
        // Rounds played during a tutorial advance the tutorial instead of counting toward
        // TotalRounds.
        if (TutorialManager.Instance.IsTutorialActive)
        {
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGameComplete);
        }
        else
        {
            PlayerController.Instance.TotalRounds++;
        }

        // Picks the completion song by coins: more than 7 gives index 2, 5 to 7 gives 1, and 4 or
        // fewer gives 0, so completeMusic needs at least three clips.
        int songIndex = coinScore > 7 ? 2 : coinScore > 4 ? 1 : 0;

        MKAudioManager.PlayMusic(completeMusic[songIndex], fadeType: MKAudioManager.FadeTypes.FadeOutFadeIn);

        EndGamePanel endGamePanel = Singleton<PanelManager>.Instance.GetPanel<EndGamePanel>();
        // A totalScore left at its default of -1 reaches this panel and the score quest unchanged.
        endGamePanel.ShowWithScore(totalScore, coinScore);

        PlayerController.Instance.MarkGamesAsPlayed(game);
        PlayerController.Instance.SavePreferences();

        CallarixAnalytics.MiniGameCompleted(game.ToString(), coinScore);

        // QUEST PROGRESS
        Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Common_PlayGame);
        Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Common_Score, totalScore);
        Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Common_Coin, coinScore);
    }

    /// <summary>
    /// Counts and saves the round like CompleteGame but plays no music, shows no panel and reports
    /// no analytics or quest progress, and it counts even during a tutorial.
    /// </summary>
    public void CompleteGameWithoutScore(Scenes game)
    {
        PlayerController.Instance.TotalRounds++;

        PlayerController.Instance.MarkGamesAsPlayed(game);
        PlayerController.Instance.SavePreferences();
    }

    public void StopCompleteMusic()
    {
        MKAudioManager.StopAll(1f);
    }
    public void ToggleHubButtonStates(bool interactable)
    {
    }

    public void UpdateBlindBoxProgress()
    {
        // Progress is the coin total as a fraction of the blind bag unlock threshold, for example
        // 30 coins against a threshold of 100 gives 0.3; values above 1 are not clamped here.
        PlayerController.Instance.Progress = (float)PlayerController.Instance.TotalCoins / (float)settingsManager.globalSettings.BlindBagUnlockThreshold;

        // Saving happens only when a GameController exists and no mini-game round is running (a
        // street or the map, whose controller always counts as running, saves).
        if (Callarix.GameController.Instance == null) return;
        if (!Callarix.GameController.Instance.IsGameRunning || !StoreSettingsController.IsGame(currentGame))
            PlayerController.Instance.SavePreferences();
    }

    public void ValidateCode(string code)
    {
        // Shows the transition panel while the code is checked by the ParseController coroutine.
        Singleton<PanelManager>.Instance.GetPanel<SceneTransitionPanel>().Show();
        StartCoroutine(parseController.ValidateCode(code));
    }

    public void ResetAllData()
    {
        MKPlayerPrefs.ClearPrefs();
    }

    /// <summary>
    /// Called when stored keys change, so the player data and owned callarix are reloaded from
    /// storage.
    /// </summary>
    public void OnKeysChanged(List<string> keys)
    {
        string ks = string.Empty;
        foreach (string key in keys)
        {
            ks += key + ",";
        }

        PlayerController.Instance.LoadPreferences();
        shopkinManager.LoadOwnedCallarix();
    }

    public void ReturnToStreet(Scenes currentGame)
    {
        // The street comes from the store the given scene belongs to, and LoadStreet ignores it if
        // it is not a street.
        LoadStreet(Singleton<StoreSettingsController>.Instance.GetStreetStoreIsOn(currentGame));
    }

    public void ReturnToMyStreet()
    {
        ReturnToStreet(currentGame);
    }

    /// <summary>
    /// Returns true only while the UI is locked and the object is not among the exceptions given to
    /// the latest LockUI call.
    /// </summary>
    public bool IsUILocked(UnityEngine.Object other)
    {
        return isUILocked && unlockedUI.Find(x => x == other) == null;
    }

    public void LockUI(UnityEngine.Object exception)
    {
        LockUI(new List<UnityEngine.Object>() { exception });
    }

    /// <summary>
    /// Each call replaces the previous exception list instead of adding to it; a null list locks
    /// everything.
    /// </summary>
    public void LockUI(IEnumerable<UnityEngine.Object> exceptions = null)
    {
        isUILocked = true;
        unlockedUI.Clear();
        if (exceptions != null)
        {
            unlockedUI.AddRange(exceptions);
        }
    }

    public void UnlockUI()
    {
        isUILocked = false;
        unlockedUI.Clear();
    }
}
