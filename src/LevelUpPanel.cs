/*
 * Shows a level-up popup with the new level number and the coin, gem, key and furniture rewards
 * that are positive. ClaimRewards grants those rewards. InitialiseShow stores the rewards and sets
 * leveledUp, and OnHide and application quit call ClaimRewards while that flag is still set.
 * OnHide then zeroes the amounts and hides every reward row.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using TorvaRa;

public class LevelUpPanel : Panel
{
    [SerializeField, Header("Level Up")] private TMPro.TMP_Text levelNumber_TMP;
    /// <summary>
    /// True from InitialiseShow until the rewards are claimed. It blocks a second show and a second
    /// claim.
    /// </summary>
    private bool leveledUp;
    [SerializeField] private GameObject particles;
    [SerializeField] private GameObject showCoins;
    [SerializeField] private GameObject showGems;
    [SerializeField] private GameObject showKeys;
    [SerializeField] private GameObject showFurniture;

    [SerializeField] private TMPro.TMP_Text coins_TMP;
    [SerializeField] private TMPro.TMP_Text gems_TMP;
    [SerializeField] private TMPro.TMP_Text keys_TMP;
    [SerializeField] private TMPro.TMP_Text furniture_TMP;

    private int coins = 0;
    private int gems = 0;
    private int keys = 0;
    private int furniture = 0;


    /// <summary>
    /// Ignored while an earlier level-up is unclaimed, so a repeat call keeps the pending rewards
    /// and level number.
    /// </summary>
    public void InitialiseShow(int playerLevel, int coinReward = 0, int gemReward = 0, int keyReward = 0, int furnitureReward = 0)
    {
        if (!leveledUp)
        {
            levelNumber_TMP.text = playerLevel.ToString();
            particles.SetActive(true);
            coins = coinReward;
            gems = gemReward;
            keys = keyReward;
            furniture = furnitureReward;
            Show();
            leveledUp = true;
        }

    }

    protected override void OnShow()
    {
        base.OnShow();
        MKAudioManager.Play(Resources.Load<AudioClip>("SpawnPowerUp"), false);
        // A reward row is activated only for a positive amount.
        if (coins > 0)
        {
            showCoins.SetActive(true);
            coins_TMP.text = "+" + coins;
        }

        if (gems > 0)
        {
            showGems.SetActive(true);
            gems_TMP.text = "+" + gems;
        }

        if (keys > 0)
        {
            showKeys.SetActive(true);
            keys_TMP.text = "+" + keys;
        }

        if (furniture > 0)
        {
            showFurniture.SetActive(true);
            // This label shows +1 whatever the stored furniture count is.
            furniture_TMP.text = "+1";
        }
    }

    /// <summary>
    /// Moves to the next level, then gives the rewards for the level just completed.
    /// </summary>
    public void ClaimRewards()
    {
        // Runs without checking leveledUp, so each call advances one level.
        Singleton<PlayerLevelController>.Instance.NextLevel();
       
        if (coins > 0)
        {
            // Coins go to BlindBoxPanel, either as an animation or directly, depending on
            // StoreSettingsController.IsGame for the current game.
            if (StoreSettingsController.IsGame(Singleton<MasterController>.Instance.currentGame))
            {
                Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowLevelUpCoinAnimation(coins);
            }
            else
            {
                Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().OnPlayerLevelUpComplete(coins);
            }
        }


        if (gems > 0)
        {
            Singleton<PlayerCurrency>.Instance.AddGems(gems);
        }

        if (keys > 0)
        {
            Singleton<PlayerCurrency>.Instance.AddKeys(keys);
        }

        if (furniture > 0)
        {
        }

        // The flag is cleared before Close, so the OnHide run that Close triggers does not claim
        // the same rewards again.
        leveledUp = false;
        Close();
        
    }

    void OnApplicationQuit()
    {
        // Grants pending rewards if the app quits before they are claimed.
        if (leveledUp)
            ClaimRewards();
    }

    protected override void OnHide()
    {
        base.OnHide();
        // A dismissal without claiming still grants the rewards.
        if (leveledUp)
            ClaimRewards();

        // Cleared so a later OnShow shows no stale amounts.
        coins = 0;
        gems = 0;
        keys = 0;
        furniture = 0;

        particles.SetActive(false);
        showCoins.SetActive(false);
        showGems.SetActive(false);
        showKeys.SetActive(false);
        showFurniture.SetActive(false);
    }

    /// <summary>
    /// Closes the panel and notifies the tutorial.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnLevelUpPanelClosed);
    }
}
