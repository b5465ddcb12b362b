/*
 * Drives the game's screen-space UI from one scene object that other code reaches through the
 * lazily found Instance. ShowUIForGame and HideUIForGame switch the in-game menus for each game.
 * The hub, store, more-games, load, tutorial and parental gate screens are shown or hidden by
 * activating their objects, often after a CloseAll message and a short wait for their close
 * animation. The reward bar runs as a chain of coroutines that reads previous and updated progress
 * from PlayerController and then passes any pending unlock count to ShopkinUnlockController.
 * Message prompts and the parental gate keep callbacks in shared fields that are set when shown
 * and invoked and cleared when hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Callarix;

public class MasterUIController : MonoBehaviour
{
    /// <summary>
    /// Parameterless callback that a show call stores and a later hide or cancel call invokes once
    /// before clearing it.
    /// </summary>
    public delegate void GeneralMessageDelegate();
    public delegate void ParentalGatewayDelegate();

    /// <summary>
    /// Length in seconds of one fill pass of the reward bar, and the pause after a level-up fill.
    /// </summary>
    private const float FILL_DURATION = 0.5f;
    /// <summary>
    /// Progress values from PlayerController are fractions from 0 to 1, and this scales them to bar
    /// fill, so a full bar is 1.
    /// </summary>
    private const float FILL_MAX = 1;
    private static MasterUIController _instance;

    [SerializeField]
    private Camera uiCamera;

    [SerializeField]
    private GameObject mainUIParent;

    [SerializeField]
    private GameObject completeGameUI;

    [SerializeField]
    private GameObject gameUIParent;

    [SerializeField]
    private GameObject unlockFashionUI;

    [SerializeField]
    private GameObject gameCompleteReplayButton;

    [SerializeField]
    [Header("In Game Menus")]
    private InGameUI[] inGameUIs;

    [SerializeField]
    private HubUI hubUI;

    [SerializeField]
    private UI_Complete_Game completeGame;

    [SerializeField]
    private GameObject pauseScreen;

    [SerializeField]
    private GameObject pauseButton;

    [SerializeField]
    private GameObject genericStar;

    [SerializeField]
    private Animator genericCountdown;

    [SerializeField]
    private ScoreAndTimerUI genericScoreDisplay;

    [SerializeField]
    private ScoreAndTimerUI genericScoreAndTimerDisplay;

    [SerializeField]
    private UI_Generic_Message generalMessage;

    [SerializeField]
    public UI_Game_Announcement_Screen gameAnnouncementScreen;

    [SerializeField]
    private UI_Parental_Gateway parentalGateway;

    [SerializeField]
    private UI_Load_Screen loadScreen;

    [SerializeField]
    private MyShopkinListManager shopkinListManager;

    [SerializeField]
    private UI_Tutorial_Screen tutorialScreen;

    [SerializeField]
    [Header("Hub Menus")]
    private GameObject collectionScreen;

    [SerializeField]
    private GameObject storeScreen;

    [SerializeField]
    private GameObject moreGamesButton;

    [SerializeField]
    private GameObject moreGamesScreen;

    [SerializeField]
    private GameObject settingsSceen;

    [SerializeField]
    private GameObject activitySpinnerScreen;

    [SerializeField]
    private UI_AdventCalendar_Screen adventCalendarScreen;

    [SerializeField]
    private BasicTextUpdater activitySpinnerText;

    [SerializeField]
    private Image blindBagBar;

    [SerializeField]
    private Image unlockFasionBar;

    [SerializeField]
    private Image unlockFashionGlow;

    /// <summary>
    /// Parallel to fashionUnlockBarOriginal: index i of each array refers to the same child.
    /// </summary>
    [SerializeField]
    private Transform[] fashionUnlockBarChildren = null;

    /// <summary>
    /// World positions captured in Awake, used as the fixed base for MoveFashionBarInWorldSpace.
    /// </summary>
    private Vector3[] fashionUnlockBarOriginal = null;

    [SerializeField]
    private TMPro.TextMeshProUGUI blindBagText;

    [SerializeField]
    private Animator unlockAnimator;

    [SerializeField]
    private Animator blindBagAnimator;

    [SerializeField]
    private AudioClip coinUpSound;

    /// <summary>
    /// Set true when the gate opens and cleared one frame after it is hidden.
    /// </summary>
    public bool ParentGateOpen { get; protected set; }

    /// <summary>
    /// Invoked by HideGeneralMessage; only one is held, so showing a new message or prompt replaces
    /// any pending callback without calling it.
    /// </summary>
    private GeneralMessageDelegate generalMessageDelegate = null;
    /// <summary>
    /// Invoked only by CancelActionPrompt; HideGeneralMessage clears it without calling it.
    /// </summary>
    private GeneralMessageDelegate cancelMessageDelegate = null;

    /// <summary>
    /// Gate callbacks: HideParentalGateway calls exactly one of the pair, chosen by its cancelled
    /// flag, then clears both.
    /// </summary>
    private ParentalGatewayDelegate parentalGatewayDelegate = null;
    private ParentalGatewayDelegate parentalGatewayCancelDelegate = null;

    private bool _fillBlindBag = false;
    private float _percentage = 0;

    /// <summary>
    /// Also read by BlindBagAnimation as the number of fill passes on a level-up, and reset to 0 by
    /// BagAnimation after the unlock is requested.
    /// </summary>
    public int unlockShopkin = 0; //How many Shopkin unlocks for this Level up?

    /// <summary>
    /// Starts true, so OnEnable and CloseAll fire their canvas triggers even before FirstLoad
    /// completes.
    /// </summary>
    private bool finishLoading = true;

    /// <summary>
    /// Set while ShowBlindBagInGameIE is holding the bar on screen, so repeated calls extend that
    /// coroutine instead of starting another.
    /// </summary>
    private bool blindBagOn = false;
    /// <summary>
    /// Seconds the in-game bar has been held; ShowBlindBagInGame resets it to 0 to restart the 0.75
    /// second hold.
    /// </summary>
    private float blindbagInGameTime;

    /// <summary>
    /// Caches the first MasterUIController found in the scene on first access; if none exists it
    /// stays null and is searched for again next time.
    /// </summary>
    public static MasterUIController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MasterUIController>();
            }

            return _instance;
        }
    }

    public Shopkin ScrollShopkin
    {
        get;
        set;
    }

    public UI_Complete_Game CompleteGame
    {
        get { return completeGame; }
    }

    public Camera UICamera
    {
        get { return uiCamera; }
    }

    private XmlShopkin _shopkin;

    public UI_AdventCalendar_Screen AdventCalendarScreen
    {
        get { return adventCalendarScreen; }
    }

    void Awake()
	{
        // Snapshots each bar child's starting world position so later moves are offsets from it,
        // not cumulative.
        fashionUnlockBarOriginal = new Vector3[fashionUnlockBarChildren.Length];

        for (int i = 0; i < fashionUnlockBarChildren.Length; i++)
        {
            fashionUnlockBarOriginal[i] = fashionUnlockBarChildren[i].position;
        }
	}
	
	void Start()
	{
        _fillBlindBag = false;
        // Canvas first-load animations are delayed in FirstLoad rather than run here.
        StartCoroutine(FirstLoad());
	}

    void OnEnable()
	{
        // Every child Animator of mainUIParent receives the trigger each time this object is
        // enabled.
        if (finishLoading)
        {
            // Trigger canvas to animate in
            Animator[] animators = mainUIParent.GetComponentsInChildren<Animator>();

            foreach (Animator anim in animators)
            {
                anim.SetTrigger("CanvasActive");
            }
        }

        // Re-enabling the controller always brings back the blind bag bar that HideBlindBag may
        // have turned off.
        ShowBlindBag();
	}

    public void HideBlindBag()
    {
        // The bar image's parent is the toggled object, so the bar, its text and any siblings
        // appear and disappear together.
        blindBagBar.transform.parent.gameObject.SetActive(false);
    }

    public void ShowBlindBag()
    {
        blindBagBar.transform.parent.gameObject.SetActive(true);
    }

    public void ShowCountDown(bool withStar = true)
    {
        genericStar.SetActive(withStar);

        // Turning the object off and on resets the Animator to its default state, so the countdown
        // restarts from the beginning even if one was already playing.
        genericCountdown.gameObject.SetActive(false);
        genericCountdown.gameObject.SetActive(true);
        genericCountdown.SetTrigger("Start");
    }

    public void HideCountDown()
    {
        genericStar.SetActive(false);
        genericCountdown.gameObject.SetActive(false);
    }

    public bool IsRectOnScreen(RectTransform rect)
    {
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 2 is the
        // top edge and index 0 the bottom edge.
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        // Only the vertical extent is tested against fixed world bounds of -5 and 5: a rect whose
        // top is below -5 or whose bottom is above 5 counts as off screen, and horizontal position
        // is ignored.
        if (corners[2].y < -5 || corners[0].y > 5)
        {
            return false;
        }

        return true;
    }

    public bool IsSettingsOrCollectionScreenOpen()
    {
        return settingsSceen.activeInHierarchy || collectionScreen.activeInHierarchy;
    }

    #region Blind Bag / Shopkin Reward Animations

    public void SetBlindBagText(float progress)
    {
        int total = MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
        // Rounds to the nearest whole count, with exact halves rounding down: with a threshold of
        // 10, progress 0.34 gives ceil(2.9) = 3, 0.35 gives ceil(3.0) = 3, and 0.36 gives
        // ceil(3.1) = 4.
        int progressWhole = Mathf.CeilToInt(total * progress - 0.5f);

        // Only the fill is clamped; the text is not, so progress 1.2 with a threshold of 10 shows
        // 12/10 over a full bar.
        blindBagBar.fillAmount = Mathf.Clamp(progress, 0f, 1f);

        blindBagText.text = progressWhole + "/" + total;

        // Forces TextMesh Pro to rebuild its mesh at once, so the new count shows in the same
        // frame.
        blindBagText.ForceMeshUpdate();
    }

    public void ShowBlindBagInGame(string specific = "")
    {
        // The in-game bar is only shown while a minigame is running; in the hub the call is logged
        // and ignored.
        if (MasterController.Instance.currentGame == Scenes.Shopville)
        {
            Debug.Log("Attempting to show in game blind bag in the hub!");
            return;
        }

        // Only one show coroutine runs at a time; further calls just fall through and reset the
        // hold timer below.
        if (!blindBagOn)
        {
            blindBagOn = true;
            StartCoroutine(ShowBlindBagInGameIE(specific));
        }

        // Add time
        blindbagInGameTime = 0;
    }

    IEnumerator ShowBlindBagInGameIE(string specific)
    {
        UI_Canvas_Controller canvas = blindBagAnimator.GetComponent<UI_Canvas_Controller>();

        // Bring to front
        ShowBlindBagUI();

        // Trigger the canvas to Show
        canvas.gameObject.SetActive(false);
        canvas.gameObject.SetActive(true);

        // The trigger name is "InGame" followed by the optional suffix, so the default empty
        // argument fires plain "InGame".
        blindBagAnimator.SetTrigger("InGame" + specific);
        // Moves the animator slightly past the start of its current state.
        blindBagAnimator.SetTime(0.01d);
        Instance.completeGame.BlindBagAnim.SetTrigger("FinishGame");

        // Waits for the bar's entrance before playing the coin sound and starting the fill.
        yield return new WaitForSeconds(0.45f);

        AudioController.Instance.PlayOneShotClip(coinUpSound);
        // Progress is updated before SetBlindBagBar so that BagAnimation reads the new previous
        // and updated values.
        PlayerController.Instance.CheckBlindBoxProgress(false);
        SetBlindBagBar(Callarix.Constants.UI.ShopkinUnlockType.Gift);

        //Wait
        while (blindbagInGameTime < 0.75f)
        {
            blindbagInGameTime += Time.deltaTime;
            yield return 0;
        }

        // Cleared before the dismiss waits, so a call during the 0.8 seconds of dismissal starts a
        // fresh coroutine.
        blindBagOn = false;

        // Start Dismiss
        yield return new WaitForSeconds(0.2f);


        blindBagAnimator.GetComponent<UI_Canvas_Controller>().CloseAll();

        yield return new WaitForSeconds(0.6f);

        // Bat it back if needed
        if (MasterController.Instance.currentGame != Scenes.Shopville)
            HideUIForGame(Scenes.Shopville);
        else
            Debug.Log("Would have accidentally disabled UI");
    }

    public void ShowMoreGamesButton(bool show)
    {
        moreGamesButton.SetActive(show);
    }

    public void SetBlindBagBar(Callarix.Constants.UI.ShopkinUnlockType completeActionType, bool allowDoubleShopkinAd = true)
    {
        StartCoroutine(BagAnimation(completeActionType, allowDoubleShopkinAd));
    }

    /// <summary>
    /// Runs in order: fill from the old progress, optional refill after a level-up, unlock request
    /// if any, then after 0.7 seconds lets the complete-game continue button animate.
    /// </summary>
    IEnumerator BagAnimation(Callarix.Constants.UI.ShopkinUnlockType completeActionType, bool allowDoubleShopkinAd)
    {
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(BlindBagAnimation());

        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(BagLevelUpAnimation());

        //Does the animation have a Shopkin Unlock?
        if (unlockShopkin > 0)
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            // The pending unlock count is handed over only after both fill animations finish, and
            // is then reset so it cannot be granted twice.
            ShopkinUnlockController.Instance.UnlockCallarix(unlockShopkin, completeActionType, allowDoubleShopkinAd);
            yield return new WaitForEndOfFrame();
            unlockShopkin = 0;
        }

        yield return new WaitForSeconds(0.7f);

        completeGame.ContinueButtonAnims = true;
    }


    IEnumerator BlindBagAnimation()
    {
        PlayerController player = PlayerController.Instance;
        float fillAmount = player.previousProgress * FILL_MAX;

        float realProgress = fillAmount;

        // The gain since the last level-up; when updated progress is not above previous, the bar
        // wrapped, so the gain runs to the top: previous 0.6 and updated 0.2 give 1 - 0.6 = 0.4.
        float progress = ((player.updatedProgress > player.previousProgress) ? player.updatedProgress : FILL_MAX) - player.previousProgress; // Difference from last level up

        float p = (float)MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold * progress * 0.1f;

        SetBlindBagText(fillAmount);

        float fillTime = FILL_DURATION;
        float fillTarget = FILL_MAX;

        // Without a level-up the bar stops at the new progress; with one it fills to the top and
        // BagLevelUpAnimation shows the remainder.
        if (!player.hasUnlockedBlindBox)
        {
            fillTarget = player.updatedProgress * FILL_MAX;
        }

        // How many times do we repeat?
        int repeatCount = 1;
        // A level-up repeats the fill once per pending unlock, up to 5 passes; with unlockShopkin
        // at 0 no pass runs and the bar jumps to fillTarget below.
        if (player.hasUnlockedBlindBox)
        {
            repeatCount = Instance.unlockShopkin;

            repeatCount = Mathf.Min(repeatCount, 5);
        }

        for (int i = 0; i < repeatCount; i++)
        {
            float startTime = Time.time;

            // Passes after the first start from an empty bar, so each extra unlock shows a full
            // 0-to-1 fill.
            if (i > 0)
            {
                // Reset
                fillAmount = 0;
            }

            // Each pass lerps from fillAmount to fillTarget over FILL_DURATION, updating the bar
            // and text every frame.
            while (Time.time < startTime + fillTime)
            {
                float lerpTime = (Time.time - startTime) / fillTime;

                realProgress = Mathf.Lerp(fillAmount, fillTarget, lerpTime);

                SetBlindBagText(realProgress);

                int total = MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
                // Depends only on the gain computed before the loop, so when threshold times gain
                // rounds to 0 each pass stops after one frame instead of animating.
                int progressWhole = Mathf.CeilToInt(total * progress - 0.5f);

                if (progressWhole != 0)
                {
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    break;
                }
            }
        }

        // Snaps to the exact target, because the last lerp frame can stop short of it.
        SetBlindBagText(fillTarget);

        if (PlayerController.Instance.hasUnlockedBlindBox)
        {
            yield return new WaitForSeconds(FILL_DURATION);
        }
    }

    /// <summary>
    /// After a level-up the bar refills from 0 to the leftover progress: previous 0.8 and updated
    /// 0.3 show 0.8 to 1 in BlindBagAnimation and then 0 to 0.3 here.
    /// </summary>
    IEnumerator BagLevelUpAnimation()
    {
        float startTime = Time.time;
        PlayerController player = PlayerController.Instance;

        if (player.hasUnlockedBlindBox)
        {
            startTime = Time.time;

            yield return new WaitForSeconds(0.1f);

            float totalTime = 0;
            // If the fill amount is not empty fill first
            if (PlayerController.Instance.updatedProgress != 0)
            {
                startTime = Time.time;
                while (Time.time < startTime + FILL_DURATION)
                {
                    float delta = (Time.time - startTime) / FILL_DURATION;
                    SetBlindBagText(Mathf.Lerp(0, PlayerController.Instance.updatedProgress * FILL_MAX, delta));
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        // Always ends on the updated progress, whether or not a level-up animation ran.
        SetBlindBagText(PlayerController.Instance.updatedProgress * FILL_MAX);
    }

    #endregion

    #region Animated Start / Stop

    IEnumerator FirstLoad()
    {
        // Wait for PlayerController Start to happen, this guarentees correct loaded progress
        yield return new WaitForSeconds(0.25f);

        // Trigger canvases to animate in
        Animator[] animators = mainUIParent.GetComponentsInChildren<Animator>();

        foreach (Animator anim in animators)
        {
            anim.SetTrigger("CanvasFirstLoad");
        }

        finishLoading = true;

        // Shows the loaded progress once PlayerController has had time to load it.
        SetBlindBagText(PlayerController.Instance.Progress * FILL_MAX);
    }

    public void HideUI()
    {
        mainUIParent.SetActive(false);
    }

    public void ShowUI()
    {
        mainUIParent.SetActive(true);
    }

    public void CloseAll()
    {
        // Sends CloseMe to every child Animator so the canvases run their own exit animations;
        // nothing is deactivated here.
        if (finishLoading)
        {
            // Trigger canvases to animate out
            Animator[] animators = mainUIParent.GetComponentsInChildren<Animator>();

            foreach (Animator anim in animators)
            {
                anim.SetTrigger("CloseMe");
            }
        }
    }

    #endregion

    #region Up Up Down Down UI

    public void HideGameComplete()
    {
        completeGameUI.SetActive(false);
    }

    public void ShowGameComplete(int totalCoinScore, int totalScore, ShopkinRendererController.RendererCharacter endGameCharacter)
    {
        //Swap parents on Renderers
        HideGameUIParent();

        ShopkinRendererController.Instance.SetCharacter(endGameCharacter);
        ShopkinRendererController.Instance.PlayCelebration();

        // Disable Game Complete Replay Button if the player is in a tutorial.
        gameCompleteReplayButton.SetActive(!TutorialManager.Instance.IsTutorialActive);
                
        // Turn Off Game UI
        foreach (InGameUI ui in inGameUIs)
            ui.gameObject.SetActive(false);
        hubUI.gameObject.SetActive(false);

        // Show Complete UI
        completeGameUI.SetActive(true);

        // Sets the score before TriggerCoinsEnter starts the coin animation that fills the score
        // bar.
        completeGame.SetLastScore(totalCoinScore, totalScore);

        // Fill the score bar with coins
        completeGame.endCoinManager.TriggerCoinsEnter(totalCoinScore);
    }

    public void HideGameUIParent()
    {
        gameUIParent.SetActive(false);
    }

    public void ShowGameUIParent()
    {
        gameUIParent.SetActive(true);
    }

    public void HidePauseButton()
    {
        pauseButton.SetActive(false);
    }

    public void ShowPauseButton()
    {
        pauseButton.SetActive(true);
    }

    public void PressPauseButton()
    {
        // Forcing button to be pressed in tutorial
        pauseButton.GetComponent<UI_Navigation_Button>().OnPointerClick(true);
    }

    public void ActivatePauseButton()
    {
        // Shows the pause screen, then pauses the game with a 0.2 argument and pauses the audio.
        pauseScreen.SetActive(true);
        MasterController.Instance.PauseGame(0.2f);

        AudioController.Instance.Pause();
    }

    #endregion

    #region Game In Game UI

    /// <summary>
    /// Calls Disable only on the in-game UIs whose game field matches; the others keep their state.
    /// </summary>
    public void HideUIForGame(Scenes game)
    {
        foreach (var ui in inGameUIs)
        {
            if (ui.game == game)
            {
                ui.Disable();
            }
        }
    }

    public void ShowUIForGame(Scenes game)
    {
        // Hide Extra UI
        genericScoreAndTimerDisplay.gameObject.SetActive(false);
        genericScoreDisplay.gameObject.SetActive(false);
        HideCountDown();

        // Store has no puase button
        if (game == Scenes.StationeryShop)
            HidePauseButton();
        else
            ShowPauseButton();

        // Turn Off All - Turn On This Game
        foreach (var ui in inGameUIs)
        {
            ui.UpdateEnabled(game);
        }

        // Turn Off Complete UI All - UI Hub - Ensures UI gets shown as well
        completeGameUI.SetActive(false);

        // Show the hub UI
        if (game == Scenes.Shopville)
        {
            HideGameUIParent();

            hubUI.Show(true, true);
        }

        // Hide the hub UI
        else
        {
            hubUI.gameObject.SetActive(false);

            // HIDE GIFT
            GiftController.Instance.HideGiftButton();

            ShowGameUIParent();
        }

        // The main UI is activated last, after each child's state is set.
        ShowUI();
    }

    public void ShowScore(bool showTimer)
    {
        // Exactly one of the two displays is active at a time.
        genericScoreDisplay.gameObject.SetActive(!showTimer);
        genericScoreAndTimerDisplay.gameObject.SetActive(showTimer);
    }

    public void SetScore(int score)
    {
        // Both displays are updated, so the score stays right after switching with ShowScore.
        genericScoreDisplay.SetScore(score);
        genericScoreAndTimerDisplay.SetScore(score);
    }

    public void SetTimeLeft(float fill)
    {
        genericScoreAndTimerDisplay.SetFill(fill);
    }

    public void SetIsPulsing(bool pulse)
    {
        genericScoreAndTimerDisplay.SetIsPulsing(pulse);
    }

    public bool IsPulsing()
    {
        return genericScoreAndTimerDisplay.IsPulsing();
    }

    #endregion

    #region More Games

    public void ShowMoreGamesScreen()
    {
        moreGamesScreen.SetActive(true);
    }

    private Coroutine hidestorecoroutine = null;

    /// <summary>
    /// Ignored while a close coroutine is running; the same handle is used by HideStoreScreen, so a
    /// call to either hide method while the other's close is running also returns without closing.
    /// </summary>
    public void HideMoreGamesScreen()
    {
        if (hidestorecoroutine != null)
            return;

        hidestorecoroutine = StartCoroutine(CloseMoreGamesIE());
    }

    IEnumerator CloseMoreGamesIE()
    {
        // CloseAll lets the screen run its exit animation, and it is deactivated after the 0.16
        // second wait.
        moreGamesScreen.SendMessage("CloseAll");

        yield return new WaitForSeconds(0.16f);

        moreGamesScreen.SetActive(false);

        hidestorecoroutine = null;
    }
    #endregion

    #region The Hub UI
    public void SetHubUIInteractible(bool interactable)
    {
        hubUI.SetInteractible(interactable);
    }

    public void ShowBlindBagUI()
    {
        // Refreshes the bar to the current progress before the hub UI is shown, and the more-games
        // button is hidden.
        SetBlindBagText(PlayerController.Instance.Progress * FILL_MAX);

        Instance.ShowMoreGamesButton(false);

        hubUI.Show(false, true);
    }

    #endregion

    #region Collection Functions

    // Scroll to the specified shopkin
    public void ScrollToShopkin()
    {
        // Scrolls to whatever ScrollShopkin was last set to, so callers set that property first.
        shopkinListManager.ScrollToSelectedShopkin(ScrollShopkin);
    }

    private void OnComplete()
    {
        shopkinListManager.UpdateList();
    }

    public void UpdateShopkinList()
    {
        // The list is rebuilt only while it is visible in the hierarchy.
        if (shopkinListManager.gameObject.activeInHierarchy)
            shopkinListManager.UpdateList();
    }

    #endregion

    #region Store Functions

    public void ShowStoreScreen(bool isInStationary = false)
    {
        // The store opens only from the hub or the stationery shop; from any other game the call
        // does nothing.
        if (MasterController.Instance.currentGame != Scenes.Shopville && MasterController.Instance.currentGame != Scenes.StationeryShop)
            return;

        storeScreen.SetActive(true);

        // The same store object is reused with one of two layouts chosen by the flag.
        if (isInStationary)
        {
            storeScreen.GetComponentInChildren<ShopController>().SetLayoutFor(ShopController.LayoutType.StationeryShop);
        }
        else
        {
            storeScreen.GetComponentInChildren<ShopController>().SetLayoutFor(ShopController.LayoutType.Collection);
        }
    }

    public void HideStoreScreen()
    {
        if (hidestorecoroutine != null)
            return;

        hidestorecoroutine = StartCoroutine(CloseShopIE());
    }

    IEnumerator CloseShopIE()
    {
        // Same close pattern as CloseMoreGamesIE: exit animation, 0.16 second wait, then
        // deactivation and release of the shared handle.
        storeScreen.SendMessage("CloseAll");

        yield return new WaitForSeconds(0.16f);

        storeScreen.SetActive(false);

        hidestorecoroutine = null;
    }

    #endregion

    #region General Message
    public void ShowVIPMessageTerm(string messageTerm)
    {
        if (messageTerm == null) return;
        // The VIP and fashion messages clear the callback, so hiding them invokes nothing.
        generalMessageDelegate = null;
        generalMessage.gameObject.SetActive(true);
        generalMessage.SetMessageTerm(messageTerm, UI_Generic_Message.MessageType.BuyVIP);
    }

    public void ShowFashionMessageTerm(string messageTerm)
    {
        if (messageTerm == null) return;
        generalMessageDelegate = null;
        generalMessage.gameObject.SetActive(true);
        generalMessage.SetMessageTerm(messageTerm, UI_Generic_Message.MessageType.BuyFashion);
    }

    public void ShowGeneralMessageTerm(string messageTerm, GeneralMessageDelegate messageDelegate = null, int fontSize = -1, bool alignTopLeft = false)
    {
        if (messageTerm == null) return;
        generalMessageDelegate = messageDelegate;
        Debug.Log("Show message term " + messageTerm);
        // Turning the message off and on restarts its enable logic even if it was already showing.
        generalMessage.gameObject.SetActive(false);
        generalMessage.gameObject.SetActive(true);
        generalMessage.SetMessageTerm(messageTerm, fontSize, alignTopLeft, false);
    }

    public void ShowGeneralMessage(string message, GeneralMessageDelegate messageDelegate = null, int fontSize = -1, bool alignTopLeft = false, bool forceEnglish = false)
    {
        if (message == null) return;
        generalMessageDelegate = messageDelegate;
        generalMessage.gameObject.SetActive(true);
        generalMessage.SetMessage(message, fontSize, alignTopLeft, forceEnglish);
    }

    public void HideGeneralMessage()
    {
        // Hides first, then invokes the stored callback once, so a callback that shows a new
        // message is not hidden by this call.
        generalMessage.gameObject.SetActive(false);
        GeneralMessageDelegate okDelegate = generalMessageDelegate;
        generalMessageDelegate = null;
        // The cancel callback is cleared here without being called.
        cancelMessageDelegate = null;
        if (okDelegate != null)
        {
            okDelegate();
        }
    }

    #endregion

    #region Activity Spinner
    public void ShowActivitySpinner(string term)
    {
        activitySpinnerText.SetTerm(term);
        activitySpinnerScreen.SetActive(true);
    }

    public void HideActivitySpinner()
    {
        // Closing starts 0.5 seconds later through a CloseAll message to the spinner screen; the
        // spinner object is not deactivated here.
        LeanTween.delayedCall(0.5f, () => { activitySpinnerScreen.SendMessage("CloseAll"); });
    }
    #endregion

    #region ACTION PROMPT

    public void ShowActionPromptTerm(string actionTerm, GeneralMessageDelegate okDelegate = null, GeneralMessageDelegate cancelDelegate = null, int fontSize = -1, bool alignTopLeft = false)
    {
        if (actionTerm == null) return;

        // Stores both callbacks; OK is later invoked by HideGeneralMessage and cancel by
        // CancelActionPrompt.
        generalMessageDelegate = okDelegate;
        cancelMessageDelegate = cancelDelegate;
        generalMessage.gameObject.SetActive(true);
        // Unlike ShowGeneralMessageTerm, this passes an extra true to the message and does not
        // restart the object.
        generalMessage.SetMessageTerm(actionTerm, fontSize, alignTopLeft, false, true);
    }

    public void ShowActionPrompt(string actionMessage, GeneralMessageDelegate okDelegate = null, GeneralMessageDelegate cancelDelegate = null, int fontSize = -1, bool alignTopLeft = false, bool forceEnglish = false)
    {
        if (actionMessage == null) return;

        generalMessageDelegate = okDelegate;
        cancelMessageDelegate = cancelDelegate;
        generalMessage.gameObject.SetActive(true);
        generalMessage.SetMessage(actionMessage, fontSize, alignTopLeft, forceEnglish, true);
    }

    public void CancelActionPrompt()
    {
        // Calls only the cancel callback; the OK callback is dropped without being invoked.
        GeneralMessageDelegate cancelDelegate = cancelMessageDelegate;
        generalMessageDelegate = null;
        cancelMessageDelegate = null;
        generalMessage.gameObject.SetActive(false);
        if (cancelDelegate != null)
        {
            cancelDelegate();
        }
    }

    #endregion

    #region Parental Gateway

    public void ShowParentalGateway(string title, string message, bool showBackButton, ParentalGatewayDelegate gatewayDelegate = null, ParentalGatewayDelegate cancelDelegate = null)
    {
        parentalGatewayDelegate = gatewayDelegate;
        parentalGatewayCancelDelegate = cancelDelegate;
        parentalGateway.ConfigureParentalAdviceScreen(title, message, showBackButton);
        parentalGateway.gameObject.SetActive(true);

        // Stays true until one frame after HideParentalGateway.
        ParentGateOpen = true;
    }

    public void HideParentalGateway(bool cancelled = false)
    {
        // Exactly one callback runs: OK when not cancelled, cancel when cancelled; a missing one
        // is skipped.
        if (parentalGatewayDelegate != null && !cancelled)
        {
            parentalGatewayDelegate();
        }
        if (parentalGatewayCancelDelegate != null)
        {
            if (cancelled)
            {
                parentalGatewayCancelDelegate();
            }
        }
        parentalGatewayDelegate = null;
        parentalGatewayCancelDelegate = null;
        parentalGateway.gameObject.SetActive(false);

        // The flag is cleared a frame later, so code reading ParentGateOpen in the same frame as
        // the hide still sees the gate as open.
        StartCoroutine(CloseParentGate());
    }

    IEnumerator CloseParentGate()
    {
        yield return 0;

        ParentGateOpen = false;
    }

    #endregion

    #region Load Screen
    public void ShowLoadScreen(string messageTerm = "")
    {
        // The store, settings and more-games screens are deactivated at once, without their close
        // animations, beneath the load screen.
        loadScreen.gameObject.SetActive(true);
        storeScreen.SetActive(false);
        settingsSceen.SetActive(false);
        moreGamesScreen.SetActive(false);

        loadScreen.SetMessage(messageTerm);
    }

    public void HideLoadScreen()
    {
        loadScreen.gameObject.SetActive(false);
    }
    #endregion


    #region Unlock Fashion

    private bool fashionGlow = false;

    public void SetUnlockFashionGlow(bool value)
    {
        // Only a true call while the flag is clear starts the pulse; every other call, including
        // true while already glowing, clears the flag so the pulse runs out.
        if (!fashionGlow && value == true)
        {
            fashionGlow = true;
            StartCoroutine(SetUnlockFashionIE(value));
        }
        else
        {
            fashionGlow = false;
        }
    }

    IEnumerator SetUnlockFashionIE(bool value)
    {
        float to = 1;
        float from = 0;
        float val = 0;

        if(!value)
        {
            to = 0;
            from = 1;
        }

        // Advances 2.5 per second, so each fade half takes 0.4 seconds; Mathf.Lerp clamps t, so a
        // step past 1 lands exactly on the target.
        float lerp = 0;

        // Keeps pulsing while the flag is set; once it clears, the loop ends only after a fade
        // down to 0 has completed, so the glow is left invisible.
        while (fashionGlow || (lerp < 1 || to != 0))
        {
            lerp += Time.deltaTime * 2.5f;
            val = Mathf.Lerp(from, to, lerp);
            Color newColor = unlockFashionGlow.color;
            newColor.a = val;
            unlockFashionGlow.color = newColor;

            yield return 0;

            // At the end of each fade the direction flips, unless the flag is clear and alpha has
            // just reached 0.
            if (lerp >= 1)
            {
                if (fashionGlow || to != 0)
                {
                    to = 1 - to;
                    from = 1 - from;
                    lerp = 0;
                }
            }
        }
    }

    public void SetUnlockFashionPercent(float percent)
    {
        unlockFasionBar.fillAmount = percent;
    }

    public void SetUnlockFashion(bool show)
    {
        unlockFashionUI.SetActive(show);
    }

    public Animator GetUnlockAnimator()
    {
        return unlockAnimator;
    }

    public void MoveFashionBarInWorldSpace(Vector3 movement)
    {
        // Each child goes to its cached start position plus the offset, so calling twice with
        // (0,2,0) leaves it 2 units up, not 4.
        for (int i=0; i<fashionUnlockBarChildren.Length; i++)
        {
            fashionUnlockBarChildren[i].position = fashionUnlockBarOriginal[i] + movement;
        }
    }

    #endregion

    #region Tutorial Screen
    public void ShowTutorialScreen(string message)
    {
        // The message is set before activation, so the screen appears with the new text.
        tutorialScreen.SetMessageTerm(message);

        tutorialScreen.gameObject.SetActive(true);
    }

    public void HideTutorialScreen()
    {
        tutorialScreen.gameObject.SetActive(false);
    }

    public void HideTutorialSpeech()
    {
        tutorialScreen.HideSpeech();
    }

    #endregion
}
