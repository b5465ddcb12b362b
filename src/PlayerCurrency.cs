/*
 * Holds the player's gems, keys and bronze, silver and gold collector coins as observable integers
 * backed by preference keys. These are created in Initialize, so nothing here works before it
 * runs. Add methods raise a balance and fire onCurrencyEarned, and collector coin adds also show
 * the coin panel with the old and new totals. Spend methods subtract the spent amount, write the
 * new balance back into the passed data object and report that object to analytics.
 */
using System;

public class PlayerCurrency : PersistentSingleton<PlayerCurrency>
{
    public Action onCurrencyEarned;
    // Keep objects/ints/bools etc tied to playerprefs
    private Observable<int> gems;
    private Observable<int> keys;

    [UnityEngine.SerializeField]
    private Reward reward;
    
    public Observable<int> Gems
    {
        get
        {
            return gems;
        }
    }

    public void AddGems(int gems)
    {
        // The parameter shadows the field, so this. is needed to reach the stored balance.
        this.gems.Value += gems;

        if (onCurrencyEarned != null)
        {
            onCurrencyEarned();
        }
    }

    public void SpendGems(GemsSpentData gemsSpentData)
    {
        // Subtraction happens before the balance is recorded, so RemainingBalance holds the
        // post-spend value; e.g. 100 gems spending 30 records 70.
        gems.Value -= gemsSpentData.AmountSpent;
        gemsSpentData.RemainingBalance = gems.Value;
        CallarixAnalytics.ConsumableSpent(gemsSpentData);
    }

    public Observable<int> Keys
    {
        get
        {
            return keys;
        }
    }

    public void AddKeys(int keys)
    {
        this.keys.Value += keys;

        if (onCurrencyEarned != null)
        {
            onCurrencyEarned();
        }
    }

    public void SpendKeys(KeySpentData keySpentData)
    {
        keys.Value -= keySpentData.AmountSpent;
        keySpentData.RemainingBalance = keys.Value;
        CallarixAnalytics.ConsumableSpent(keySpentData);
    }

    #region CollectorsCoinsBronze
    /// <summary>
    /// The setter is private; the property is assigned only in Initialize.
    /// </summary>
    public Observable<int> CollectorsCoinsBronze { get; private set; }

    public void AddCollectorsCoinsBronze(int coins)
    {
        CollectorsCoinsBronze.Value += coins;
        // The old total is rebuilt as the new total minus the amount added; e.g. 5 held plus 3
        // gives ShowCoins(5, 8, Bronze). The panel is shown before onCurrencyEarned listeners run.
        Singleton<PanelManager>.Instance.GetPanel<CollectorsCoinPanel>().ShowCoins(CollectorsCoinsBronze.Value - coins, CollectorsCoinsBronze.Value, CollectorsCoinType.Bronze);
        if (onCurrencyEarned != null)
        {
            onCurrencyEarned();
        }
    }

    public void SpendCollectorsCoinsBronze(CollectorsCoinsBronzeSpentData data)
    {
        CollectorsCoinsBronze.Value -= data.AmountSpent;
        data.RemainingBalance = CollectorsCoinsBronze.Value;
        CallarixAnalytics.ConsumableSpent(data);
    }
    #endregion

    #region CollectorsCoinsSilver
    public Observable<int> CollectorsCoinsSilver { get; private set; }

    public void AddCollectorsCoinsSilver(int coins)
    {
        CollectorsCoinsSilver.Value += coins;
        Singleton<PanelManager>.Instance.GetPanel<CollectorsCoinPanel>().ShowCoins(CollectorsCoinsSilver.Value - coins, CollectorsCoinsSilver.Value, CollectorsCoinType.Silver);
        if (onCurrencyEarned != null)
        {
            onCurrencyEarned();
        }
    }

    public void SpendCollectorsCoinsSilver(CollectorsCoinsBronzeSpentData data)
    {
        CollectorsCoinsSilver.Value -= data.AmountSpent;
        data.RemainingBalance = CollectorsCoinsSilver.Value;
        CallarixAnalytics.ConsumableSpent(data);
    }
    #endregion

    #region CollectorsCoinsGold
    public Observable<int> CollectorsCoinsGold { get; private set; }

    public void AddCollectorsCoinsGold(int coins)
    {
        CollectorsCoinsGold.Value += coins;
        Singleton<PanelManager>.Instance.GetPanel<CollectorsCoinPanel>().ShowCoins(CollectorsCoinsGold.Value - coins, CollectorsCoinsGold.Value, CollectorsCoinType.Gold);
        if (onCurrencyEarned != null)
        {
            onCurrencyEarned();
        }
    }

    public void SpendCollectorsCoinsGold(CollectorsCoinsBronzeSpentData data)
    {
        CollectorsCoinsGold.Value -= data.AmountSpent;
        data.RemainingBalance = CollectorsCoinsGold.Value;
        CallarixAnalytics.ConsumableSpent(data);
    }
    #endregion

    protected override void Initialize()
    {
        // Each key persists across sessions, so renaming a key would stop reading the balance
        // stored under the old one.
        gems = new ObservablePrefInt("PlayerCurrency_Gems");
        keys = new ObservablePrefInt("PlayerCurrency_Keys");
        CollectorsCoinsBronze = new ObservablePrefInt("PlayerCurrency_CollectorsCoinsBronze");
        CollectorsCoinsSilver = new ObservablePrefInt("PlayerCurrency_CollectorsCoinsSilver");
        CollectorsCoinsGold = new ObservablePrefInt("PlayerCurrency_CollectorsCoinsGold");

        // Logs the Observable objects themselves, so the printed text depends on their ToString.
        UnityEngine.Debug.Log("PlayerCurrency Gems: " + gems);
        UnityEngine.Debug.Log("PlayerCurrency Keys: " + keys);
    }
}
