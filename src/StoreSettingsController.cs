/*
 * Keeps the unlock state of every store, loading StoreSettings assets from Resources at Start and
 * answering lock, cost, difficulty, street and coin queries by Scenes key. Stores unlock through
 * key purchases, two named in-app purchases or ValidateUnlockedStores, each going through
 * UnlockStore, which also adds quest progress. Registered listeners hear of changes only when
 * UpdateLockStatus is called.
 */
using Callarix;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using TorvaRa;

public class StoreSettingsController : PersistentSingleton<StoreSettingsController>,IPurchaseListener {

	public interface StoreUnlockListener{

		void UpdateLockedStatus();

	}

    ObservablePrefBool halloweenSpecialLock;
    private const string halloweenSpecialLockKey = "Halloween_Special_Lock";

	private StoreSettings[] stores;
	private static List<StoreUnlockListener> storeUnlockListeners = new List<StoreUnlockListener>();

    protected override void Initialize() {
        halloweenSpecialLock = new ObservablePrefBool(halloweenSpecialLockKey, false);
    }

    /// <summary>
    /// Until this runs, stores is null and every lookup throws.
    /// </summary>
    void Start() {
        InitialiseStoreUnlocks();
        UpdateLockStatus();
    }

	void OnEnable() {
		// listen for purchases
		MKIAPManager.RegisterListener(this);
	}
	
	void OnDisable () {
		MKIAPManager.UnregisterListener(this);
	}

	public void SetUnlockedForEvent(bool unlocked, Scenes store)
	{
		StoreSettings settings = Array.Find(stores, s => s.Game == store);

		if (settings == null)
		{
			return;
		}

		settings.eventUnlocked = unlocked;

	}


	void InitialiseStoreUnlocks() {

		// If no asset is found the array is empty and every lookup returns null.
		stores = Resources.LoadAll<StoreSettings>("StoreSettings");
		foreach (StoreSettings store in stores) {
			store.Initialize();
		}

	}

    public void HalloweenSpecialCheck() {

        var store = GetStoreSettings(Scenes.TrickOrTreat);

        // The flag is set before anything else, so only the first call relocks the Trick or Treat
        // store; the event-over messages appear only once the tutorial is complete.
        if (!halloweenSpecialLock) {
            halloweenSpecialLock.Value = true;
            store.Unlocked = false;

            if (Singleton<TutorialManager>.Instance.IsTutorialComplete) {
                Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(
                    new string[]{
                        "HalloweenEventOver/Text1",
                        "HalloweenEventOver/Text2"
                    },
                    ShopkinRendererController.RendererCharacter.Poppette, null
                );
            }
        }
    }

	/// <summary>
	/// Returns the first entry whose Game matches, or null; callers that dereference the result
	/// need that game to have an asset.
	/// </summary>
	public StoreSettings GetStoreSettings( Scenes game ) {
		return Array.Find( stores, x => x.Game == game);
	}

	/// <summary>
	/// Each call adds one to both quest objectives, even when the store was already unlocked.
	/// </summary>
	void UnlockStore( Scenes game ) {
		Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_UnlockShop, 1);
		Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_TotalShopsUnlocked, 1);

		GetStoreSettings(game).Unlocked = true;
	}

	public bool IsStoreUnlocked( Scenes game ) {

        Callarix.StoreSettings settings = GetStoreSettings(game);

        if (settings == null)
        {
            Debug.LogError(string.Format("Store settings for ({0}) not found", game.ToString()));
            return false;
        }
        else
        {
            return settings.Unlocked;
        }
	}

	public static bool IsStreet( Scenes street ) {
		// Scene values from 10000 up are streets; IsGame takes nonzero values below that.
		return (int)street >= 10000;
	}
	
	public static bool IsGame( Scenes game ) {
		return (int)game != 0 && (int)game < 10000;
	}

	public bool CanPurchaseStore(Scenes game) {
		return GetStoreSettings(game).KeyCost <= (int)Singleton<PlayerCurrency>.Instance.Keys;
	}

	public void PurchaseStore(Scenes game) {
		// Does nothing when the player cannot afford it; otherwise the keys are spent before the
		// store unlocks.
		if (CanPurchaseStore(game)) {
			Singleton<PlayerCurrency>.Instance.SpendKeys(new KeySpentData(GetStoreSettings(game).KeyCost, game.ToString()));
			UnlockStore(game);
		}
	}

	public int GetStoreCost( Scenes game ) {
		return GetStoreSettings(game).KeyCost;
	}

	public float GetDifficulty( Scenes game ) {
		return GetStoreSettings(game).Difficulty;
	}

	public int StoresUnlockedOnStreetCount( Scenes street ) {
		return Array.FindAll( stores, x => x.Street == street && x.Unlocked == true).Length;
	}

	public int StoreCount {
		get {
			return stores.Length;
		}
	}

	public int StoresUnlockedCount {
		get {
			return Array.FindAll( stores, x => x.Unlocked == true).Length;
		}
	}

	public Scenes GetStreetStoreIsOn( Scenes game ) {
		return GetStoreSettings(game).Street;
	}
	#region IPurchaseListener implementation
	void IPurchaseListener.OnPurchaseSuccess (string itemName)
	{
		// Two product names map to stores, but every successful purchase is reported and sets the
		// spender flag.
		if (itemName == "mystery_store") {
			UnlockStore( Scenes.FashionBoutique );
		}
		else if (itemName == "party_store") {
			UnlockStore( Scenes.ItemHunt );
		}

		MKAnalytics.ReportEvent("IAPSpender");						 
		MKPlayerPrefs.SetBool("IAPSpender", true);				 
		MKPlayerPrefs.Save(true);
	}
	#endregion

    public int GetCoinsForScoreInGame(Scenes game, int score) {

        var scores = GetStoreSettings(game).CoinScores;
        // i counts the thresholds the score reaches before the first one above it, and the result
        // is i + 1. With CoinScores {100, 200, 300}, a score of 250 stops at 300 with i = 2 and
        // earns 3; 50 earns 1, and 400 earns 4. Thresholds after the first one above the score are
        // never checked, so they must ascend.
        int i = 0;
        for (; i < scores.Length; i++) {
            if (score < scores[i]) {
                break;
            }
        }

        return i + 1;

    }

    public static void RegisterListener(StoreUnlockListener listener) {
        // Null and already-registered listeners are ignored, so each one is called once per
        // update.
        if (listener != null && !storeUnlockListeners.Contains(listener)) {
            storeUnlockListeners.Add(listener);
        }
    }

    public static void UnregisterListener(StoreUnlockListener listener) {
        storeUnlockListeners.Remove(listener);
    }

	public void UpdateLockStatus() {

        // A listener must not register or unregister from inside UpdateLockedStatus, since
        // changing the list during this loop throws.
        foreach (var listener in storeUnlockListeners) {
            listener.UpdateLockedStatus();
        }

	}

    /// <summary>
    /// Validates the Hard Coded Unlocks with their IAP Keys
    /// </summary>
    public void ValidateUnlockedStores() {

        if (PlayerController.Instance.GameUnlockFasionBoutique == true) {
            UnlockStore( Scenes.FashionBoutique );
        }

        if (PlayerController.Instance.GameUnlockItemHunt == true) {
            UnlockStore( Scenes.ItemHunt );
        }

        UpdateLockStatus();
    }

}
