/*
 * Shows the round-end results: the score, a coin counter that ticks up with rising-pitch sounds,
 * an optional random collector's coin, and either a trophy or quest cell or a celebrating
 * character with a message. ShowWithScore stores the totals and then calls Show, whose OnShow hook
 * wires the claim handlers, chooses between the quest cell and the character panel, and starts the
 * coin coroutine. Leaving through ReturnToStreet or RestartLevel passes the coin total to the
 * blind-box panel's animation, along with Close and the scene action. The coroutine and the exit
 * path share lockButtons, so the player can't leave before a pending collector's coin is granted.
 */
using I2.Loc;
using TorvaRa;
using Newtonsoft.Json;
using Callarix;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class EndGamePanel : Panel
{
    [SerializeField][Header("End Game Data")]
    private TextMeshProUGUI finalScoreText;

    [SerializeField]
    private EndGameCoinReward coinReward;

    [SerializeField][Header("End Game Message")]
    private TextMeshProUGUI renderCharacterName;
    [SerializeField]
    private TextMeshProUGUI renderCharacterMessage;
    [SerializeField]
    private AudioClip coinAnimationIncrease;
    /// <summary>
    /// Holds the source of the latest tick sound so its pitch can be raised for each coin.
    /// </summary>
    private AudioSource coinScoreAudioSource;
    /// <summary>
    /// Kept so SetFinalScore can stop the count-up early.
    /// </summary>
    private Coroutine animateCoinsEarnedCoroutine;
    [SerializeField]
    private string[] speechScoreText;
    private int finalScore;
    private int finalCoinScore;
    /// <summary>
    /// Blocks a second exit tap, and blocks any exit while a collector's coin is still pending.
    /// </summary>
    private bool lockButtons;

    /*
     * Guided Tutorial
     */
    [Header("End Game Tutorial References")]
    [SerializeField]
    private GameObject refreshButton;

    /*
     * Trophies/Quests
     */
    [Header("Quests/Trophies")]
    [SerializeField]
    private TrophyCell trophyCell;
    [SerializeField]
    private QuestCell questCell;
    private QuestSlot questSlot;
    [SerializeField]
    private GameObject characterPanel;
    private ShopkinRendererController.RendererCharacter endGameCharacter = ShopkinRendererController.RendererCharacter.Poppette;
    /// <summary>
    /// Gem count before any claim; ShowGemPanel animates from this value to the current total and
    /// then advances it.
    /// </summary>
    private int startingGems;
    [SerializeField]
    private GameObject tutorialHand;

    protected override void OnShow()
    {
        // The claim handlers added below are removed in OnHide, so each show subscribes exactly
        // once.
        base.OnShow();

        // Quest
        questCell.OnClaim += ReloadQuestOnClaim;

        // Trophies
        trophyCell.OnClaim += ShowGemPanel;
        startingGems = (int)Singleton<PlayerCurrency>.Instance.Gems;

        Singleton<PanelManager>.Instance.GetPanel<InGameHUDPanel>().Hide(true);

        string currentStore = Singleton<MasterController>.Instance.CurrentScene;
        // Strips the scene-name prefix so the remainder matches a trophy slot ID; if no slot is
        // found, the trophy cell is hidden.
        currentStore = currentStore.Replace("Callarix_", string.Empty);
        TrophySlot trophySlot = Singleton<TrophyController>.Instance.GetTrophySlotByID(currentStore);
        if (trophySlot != null)
        {
            trophyCell.gameObject.SetActive(true);
            trophyCell.Initialize(trophySlot);
        }
        else
        {
            trophyCell.gameObject.SetActive(false);
        }

        // The quest cell appears only when the tutorial is complete and the scene's quest is
        // enabled and either active or complete; otherwise the character panel takes its place.
        questSlot = Singleton<QuestController>.Instance.GetActiveQuestSlotByScene(Singleton<MasterController>.Instance.currentGame);

        //Check if tutorial "should" be active yet + if our quest is active or complete
        if (questSlot != null && !questSlot.DisableSlot && (questSlot.IsActive || questSlot.IsComplete) && Singleton<TutorialManager>.Instance.IsTutorialComplete)
        {
            questCell.Initialize(questSlot);
            questCell.gameObject.SetActive(true);
            characterPanel.SetActive(false);
        }
        else
        {
            characterPanel.SetActive(true);
            questCell.gameObject.SetActive(false);

            endGameCharacter = Singleton<GameController>.Instance.GetEndGameCharacter();

            ShopkinRendererController.Instance.SetCharacter(endGameCharacter);
            // The name is left empty when the current language is Chinese; otherwise it is the
            // localized "CharacterName/" term plus the character's enum name.
            renderCharacterName.text = LocalizationManager.CurrentLanguage == "Chinese" ? string.Empty : ScriptLocalization.Get("CharacterName/" + endGameCharacter.ToString());

            // Picks a random message term; Range's integer upper bound is exclusive, so the index
            // stays inside speechScoreText, which must not be empty.
            renderCharacterMessage.text = ScriptLocalization.Get(speechScoreText[UnityEngine.Random.Range(0, speechScoreText.Length)]);
            ShopkinRendererController.Instance.PlayCelebration();
        }


        // The coroutine reads finalCoinScore right away, so ShowWithScore must set it before Show
        // runs.
        animateCoinsEarnedCoroutine = StartCoroutine(AnimateEarnedCoins());

        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnEndGamePanelOpened);
            tutorialHand.SetActive(true);
        }
        else
        {
            tutorialHand.SetActive(false);
        }

    }

    public override void Hide(bool removeActive = true)
    {
        // While the gift panel is open, the hide request is dropped, keeping this panel behind the
        // reward.
        if (!Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().isActiveAndEnabled)
        {
            base.Hide(removeActive);
        }
    }

    protected override void OnHide()
    {
        lockButtons = false;
        questCell.OnClaim -= ReloadQuestOnClaim;
        trophyCell.OnClaim -= ShowGemPanel;
    }

    public void ReturnToStreet()
    {
        CloseEndGamePanel(Singleton<MasterController>.Instance.ReturnToMyStreet);
    }

    public void RestartLevel()
    {
        CloseEndGamePanel(Singleton<MasterController>.Instance.RestartScene);
    }

    void CloseEndGamePanel(Action onComplete)
    {
        // A repeat tap is ignored, and so is an exit while a collector's coin is pending.
        if (lockButtons)
        {
            return;
        }
        lockButtons = true;
        SetFinalScore();

        // Close and the scene action are handed to the blind-box panel's coin animation as
        // callbacks, so that panel decides when they run.
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowEndOfRoundCoinAnimation(finalCoinScore, Close, onComplete);
    }

    public override void Close()
    {
        // If tutorial is active send tutorial update
        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnEndGamePanelClosed);
        }

        base.Close();

        // Scores are cleared after closing, so a later plain Show starts from zero.
        finalScore = 0;
        finalCoinScore = 0;
    }

    public void ShowWithScore(int score, int coinScore)
    {
        // Totals are stored before Show because OnShow's coroutine reads finalCoinScore
        // immediately.
        finalScore = score;
        finalCoinScore = coinScore;

        finalScoreText.text = finalScore.ToString();

        lockButtons = false;
        Show();
    }

    public void ShowWithScore(int score)
    {
        // Derives the coin total from the score using the store settings for the current game.
        ShowWithScore(score, Singleton<StoreSettingsController>.Instance.GetCoinsForScoreInGame(Singleton<MasterController>.Instance.currentGame, score));
    }

    IEnumerator AnimateEarnedCoins()
    {
        // A collector's coin is possible only when the current game's store is on the main street
        // and at least eight coins were earned; in that case the buttons stay locked until it is
        // granted.
        bool earntCollectorCoin = Singleton<StoreSettingsController>.Instance.GetStreetStoreIsOn(Singleton<MasterController>.Instance.currentGame) == Scenes.MainStreet;
        if (earntCollectorCoin)
        {
            //You can't get a collector's coin with less than eight coins
            earntCollectorCoin = finalCoinScore >= 8;
        }
        lockButtons = earntCollectorCoin;

        yield return null;
        // Spreads the count over about 2.2 seconds: 11 coins gives 0.2 s per step across 12 steps,
        // from 0 to 11.
        float waitTime = 2.2f / finalCoinScore;

        for (int i = 0; i <= finalCoinScore; i++)
        {
            // Step 0 shows zero silently; each later step plays the tick at pitch 1 + 0.1·i, so
            // coin 11 plays at 2.1.
            if (i > 0)
            {
                coinScoreAudioSource = MKAudioManager.Play(coinAnimationIncrease);
                coinScoreAudioSource.pitch = 1 + i * 0.1f;
            }
            coinReward.SetCoinsEarned(i);
            yield return new WaitForSeconds(waitTime);
        }

        if (earntCollectorCoin)
        {
            // The 0–100 roll splits into near-equal thirds: up to 33.33 gives gold, up to 66.66
            // gives silver, and anything higher gives bronze. The currency is added in the gift
            // panel's callback.
            float randomPrize = UnityEngine.Random.Range(0f, 100f);
            if (randomPrize <= 33.33f)
            {
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() => { Singleton<PlayerCurrency>.Instance.AddCollectorsCoinsGold(1); }, GiftOpenPanel.GiftType.CollectorsGold, 1);
            }
            else if (randomPrize <= 66.66f)
            {
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() => { Singleton<PlayerCurrency>.Instance.AddCollectorsCoinsSilver(1); }, GiftOpenPanel.GiftType.CollectorsSilver, 1);
            }
            else
            {
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() => { Singleton<PlayerCurrency>.Instance.AddCollectorsCoinsBronze(1); }, GiftOpenPanel.GiftType.CollectorsBronze, 1);
            }
            // Unlocks only after the gift panel is showing; the Hide override keeps this panel up
            // meanwhile.
            lockButtons = false;
        }
    }

    void SetFinalScore()
    {
        // Stops the count-up and jumps straight to the final total; because exits are locked while
        // a collector's coin is pending, stopping here can't skip that coin.
        if (animateCoinsEarnedCoroutine != null)
        {
            StopCoroutine(animateCoinsEarnedCoroutine);
        }
        coinReward.SetCoinsEarned(finalCoinScore);
    }

    public GameObject GetRefreshButton()
    {
        return refreshButton;
    }

    void ShowGemPanel()
    {
        Singleton<PanelManager>.Instance.GetPanel<GemPanel>().ShowGems(startingGems, (int)Singleton<PlayerCurrency>.Instance.Gems);
        // Moves the baseline forward so the next claim animates only the newly added gems.
        startingGems = (int)Singleton<PlayerCurrency>.Instance.Gems;
    }

    public void ReloadQuestOnClaim()
    {
        ShowGemPanel();

        // Queried again because a claim may change which quest is active.
        questSlot = Singleton<QuestController>.Instance.GetActiveQuestSlotByScene(Singleton<MasterController>.Instance.currentGame);
        Debug.Log(Singleton<MasterController>.Instance.currentGame);

        // Unlike OnShow, this checks that the quest's scene matches the current game instead of
        // checking active or complete; if any test fails, it falls back to a new character and
        // message.
        if (questSlot == null || questSlot.DisableSlot || questSlot.Quest.Scenes != Singleton<MasterController>.Instance.currentGame || !Singleton<TutorialManager>.Instance.IsTutorialComplete)
        {

            characterPanel.SetActive(true);
            questCell.gameObject.SetActive(false);

            endGameCharacter = Singleton<GameController>.Instance.GetEndGameCharacter();

            ShopkinRendererController.Instance.SetCharacter(endGameCharacter);
            renderCharacterName.text = LocalizationManager.CurrentLanguage == "Chinese" ? string.Empty : ScriptLocalization.Get("CharacterName/" + endGameCharacter.ToString());

            renderCharacterMessage.text = ScriptLocalization.Get(speechScoreText[UnityEngine.Random.Range(0, speechScoreText.Length)]);
            ShopkinRendererController.Instance.PlayCelebration();
        }
        else
        {
            // Otherwise the cell is refreshed with the new slot.
            questCell.Initialize(questSlot);
        }
    }
}
