/*
 * Asks the player to unlock a mini-game shop. ShowUnlockReguest stores the game and an optional
 * callback, fills in cost, name, description and difficulty, then shows the panel; OnShow loads
 * the animated preview. UnlockStore buys through StoreSettingsController when that is allowed. On
 * success it runs the callback once and closes; otherwise it opens the key store. Each step
 * notifies the tutorial manager while a tutorial is active.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using AnimatedGifPlayer;

public class UnlockShopPanel : Panel
{
    [Header("Unlock Shop Data")]
    [SerializeField]
    private TextMeshProUGUI storeCost;

    private System.Action unlockCallback;

    [Header("Mini Game Details")]
    [SerializeField] private AnimatedGifPlayer.AnimatedGifPlayer gifPlayer;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private TextMeshProUGUI descriptionText;
    [SerializeField] private Slider difficultySlider;

    #region Variables
    private Scenes gameToUnlock;
    #endregion

    public void ShowUnlockReguest(Scenes game, Action callback = null)
    {
        gameToUnlock = game;
        unlockCallback = callback;
        UpdateStoreCostText(game);
        UpdateGameDescription(game);
        UpdateGameDifficulty(game);

        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnUnlockPanelOpened);
        }

        Show();
    }

    void UpdateStoreCostText(Scenes game)
    {
        storeCost.text = Singleton<StoreSettingsController>.Instance.GetStoreCost(game).ToString();
    }

    public void UnlockStore()
    {
        TryUnlockStore(gameToUnlock);
    }

    /// <summary>
    /// The preview uses the game stored by ShowUnlockReguest, loading "GIF's/" + game name +
    /// "Gif.gif".
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        UpdateGamePreview(gameToUnlock);
    }

    /// <summary>
    /// The callback runs after the purchase and the tutorial trigger, and is cleared before Close.
    /// If the purchase is not allowed, the panel stays open behind the key store.
    /// </summary>
    private void TryUnlockStore(Scenes game)
    {
        if (Singleton<StoreSettingsController>.Instance.CanPurchaseStore(game))
        {
            Singleton<StoreSettingsController>.Instance.PurchaseStore(game);

            if (Singleton<TutorialManager>.Instance.IsTutorialActive)
            {
                Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnUnlockClaimed);
            }

            if(unlockCallback != null)
            {
                unlockCallback();
                unlockCallback = null;
            }
            Close();
        }
        else
        {
            ShowKeyStore();
        }
    }

    public void ShowKeyStore()
    {
        Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPKeySubPanel>();
    }

    /// <summary>
    /// Each call adds one key.
    /// </summary>
    public void AddKeyForTesting()
    {
        Debug.Log("AddKeyForTesting: 1");
        Singleton<PlayerCurrency>.Instance.AddKeys(1); //testing
    }

    private void UpdateGamePreview(Scenes game)
    {
        gifPlayer.FileName = "GIF's/" + game.ToString() + "Gif.gif";
        gifPlayer.FrameTimeModifier = 0.1f;
        gifPlayer.Loop = true;
        gifPlayer.Init();
    }

    /// <summary>
    /// Missing translations fall back to fixed placeholder texts. The description is prefixed with
    /// a TextMesh Pro line-height tag set to 85%.
    /// </summary>
    private void UpdateGameDescription(Scenes game)
    {
        string gameName = I2.Loc.LocalizationManager.GetTermTranslation("Store/Title/" + game.ToString());

        if (gameName == null)
        {
            gameName = "Title Unknown";
            Debug.Log("Call to LocalizationManager failed");
        }
        nameText.text = gameName;

        string gameDescription = I2.Loc.LocalizationManager.GetTermTranslation("Store/PreviewDescription/" + game.ToString());

        if (gameDescription == null)
        {
            gameDescription = "...";
            Debug.Log("Call to LocalizationManager failed");
        }
        descriptionText.text = "<line-height=85%>" + gameDescription;
    }

    private void UpdateGameDifficulty(Scenes game)
    {
        difficultySlider.value = Singleton<StoreSettingsController>.Instance.GetDifficulty(game);
    }

    /// <summary>
    /// Clearing the callback means a panel closed without a purchase never invokes it. The tutorial
    /// is notified before base.Close.
    /// </summary>
    public override void Close()
    {
        unlockCallback = null;
        if(Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnUnlockPanelClosed);
        }

        base.Close();
    }
}
