/*
 * Tracks persisted unlock state and rolls random Callarix for packs. Preference-backed observables
 * cover the starter pack offer window, the VIP code count, the Lil Secrets street flag and three
 * lockets, each placed at a distinct location from 0 to 11. All of them are null until Initialise
 * runs, and Initialise reads ShopkinManager to seed the VIP code default. After the tutorial,
 * ActivateStarterPack sets the starter pack lock date once, two days out. Pack methods pick
 * rarities from GlobalSettings weight lists or from fixed VIP code counts. The shared picker
 * GetRandomShopkinFromShopkinList redraws already-owned Callarix to favour new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TorvaRa;
using Callarix;
using Callarix.Hub;
using UnityEngine;

public class UnlockManager
{

	/// <summary>
	/// Product name checked with MKIAPManager; once it is bought, the offer is locked and no longer
	/// in period.
	/// </summary>
	public const string STARTER_PACK_NAME = "starter_pack";

	private Observable<bool> starterPackOfferShown;
	/// <summary>
	/// Holds the offer's end time; DateTime.MinValue means the offer has not been started.
	/// </summary>
	private Observable<DateTime> starterPackOfferLock;

	private Observable<int> vipCodes;

	private Observable<bool> lilSecretsStreetIsUnlocked;

	private Observable<bool> isLilStreetLocketOneUnlocked;
	private Observable<bool> isLilStreetLocketTwoUnlocked;
	private Observable<bool> isLilStreetLocketThreeUnlocked;

	/// <summary>
	/// Location IDs lie in 0–11 and are drawn so that no two lockets share or neighbour a location.
	/// </summary>
	private ObservablePref<int> lilStreetLocketOneLocationID;
	private ObservablePref<int> lilStreetLocketTwoLocationID;
	private ObservablePref<int> lilStreetLocketThreeLocationID;

	#region STARTER PACK
	public bool StarterPackOfferShown
	{
		get { return starterPackOfferShown.Value; }
		set {
			starterPackOfferShown.Value = value;
			// Flushes preferences straight away so the shown flag is kept even if the session ends
			// right after.
			MKPlayerPrefs.Save();
		}
	}

	/// <summary>
	/// True means the offer cannot be shown. It is open only after the tutorial, once a lock date
	/// has been set, before that date passes, and while the starter pack is not bought.
	/// </summary>
	public bool IsStarterPackOfferLocked
	{
		get {
			if(Singleton<TutorialManager>.Instance.IsTutorialComplete && starterPackOfferLock > DateTime.MinValue && DateTime.Now < starterPackOfferLock && !MKIAPManager.HasPurchasedItem(STARTER_PACK_NAME))
			{
				return false;
			} 
			else
			{
				return true;
			}
		}
	}

    /// <summary>
    /// True in exactly the cases where IsStarterPackOfferLocked is false, because an unset lock
    /// date of MinValue already fails the Now comparison.
    /// </summary>
    public bool IsStarterOfferInPeriod
    {
        get
        {
            if (Singleton<TutorialManager>.Instance.IsTutorialComplete && 
                DateTime.Now < starterPackOfferLock && 
                !MKIAPManager.HasPurchasedItem(STARTER_PACK_NAME))
            {
                return true;
            }

            return false;
        }
    }
    
	public void ActivateStarterPack()
	{
		// Called from MasterController.Start, which can run before TutorialManager's own Start.
		Singleton<TutorialManager>.Instance.Initialise();
		// Comparing dates rather than full values treats any stored time on the MinValue day as
		// unset. The lock is written only once; later calls leave an existing date alone, so the
		// two-day window is never pushed back.
		if(Singleton<TutorialManager>.Instance.IsTutorialComplete && starterPackOfferLock.Value.Date == DateTime.MinValue.Date && !MKIAPManager.HasPurchasedItem(STARTER_PACK_NAME))
		{
			// The float 2.0f widens to double, so the end time is now plus 48 hours.
			starterPackOfferLock.Value = DateTime.Now.AddDays(2.0f);		
		}
	}

	public string StarterPackTimeLeft
	{
		get {
			// Becomes negative after the lock date passes; the result is passed straight to
			// TimeFormatter.
			TimeSpan timeLeft = starterPackOfferLock - DateTime.Now;
			return TimeFormatter.GetString(timeLeft, 4); 
		}
	}

	#endregion
	
	#region VIP CODES

	public Observable<int> VipCodes
	{
		get
		{
			return vipCodes;
		}
	}

	public Action OnAddVipCode { get; set; }

	/// <summary>
	/// The count is raised before listeners run, so OnAddVipCode sees the new value; quest progress
	/// follows.
	/// </summary>
	public void AddCode()
	{
		vipCodes.Value++;
		if (OnAddVipCode != null)
		{
			OnAddVipCode();
		}
		Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_VIPCode, 1);
		Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_TotalVIPCodes, 1);
	}

	#endregion
	#region Lil Street Shop

	public Observable<bool> LilSecretsStreetIsUnlocked
	{
		get
		{
			return lilSecretsStreetIsUnlocked;
		}
		set
		{
			// Replaces the observable object itself rather than setting its value.
			lilSecretsStreetIsUnlocked = value;
		}
	}

	public bool IsLocketLocationUsed(int locketLocationID)
	{
		// Initialise keeps location IDs distinct, so at most one of these checks can match.
		if (locketLocationID == lilStreetLocketOneLocationID)
		{
			return true;
		}

		if (locketLocationID == lilStreetLocketTwoLocationID)
		{
			return true;
		}

		if (locketLocationID == lilStreetLocketThreeLocationID)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Maps a location to its locket's flag; a location holding no locket reads as locked.
	/// </summary>
	public bool IsLocketUnlockedAtLocation (int locketLocationID)
	{
		if (locketLocationID == lilStreetLocketOneLocationID)
		{
			return isLilStreetLocketOneUnlocked;
		}

		if (locketLocationID == lilStreetLocketTwoLocationID)
		{
			return isLilStreetLocketTwoUnlocked;
		}

		if (locketLocationID == lilStreetLocketThreeLocationID)
		{
			return isLilStreetLocketThreeUnlocked;
		}

		return false;
	}

	/// <summary>
	/// Locket IDs are 1, 2 and 3; any other ID reads as locked.
	/// </summary>
	public bool IsLocketUnlocked (int locketID)
	{
		if (locketID == 1)
		{
			return isLilStreetLocketOneUnlocked;
		}

		if (locketID == 2)
		{
			return isLilStreetLocketTwoUnlocked;
		}

		if (locketID == 3)
		{
			return isLilStreetLocketThreeUnlocked;
		}

		return false;
	}

	/// <summary>
	/// A location with no locket is ignored, and unlocking an already unlocked locket just writes
	/// true again.
	/// </summary>
	public void UnlockLocket (int locketLocationID)
	{
		if (locketLocationID == lilStreetLocketOneLocationID)
		{
			isLilStreetLocketOneUnlocked.Value = true;
		}
		else if (locketLocationID == lilStreetLocketTwoLocationID)
		{
			isLilStreetLocketTwoUnlocked.Value = true;
		}
		else if (locketLocationID == lilStreetLocketThreeLocationID)
		{
			isLilStreetLocketThreeUnlocked.Value = true;
		}
	}

	#endregion
    private void OnVipCodesChange()
    {
    }

    public void Initialise() 
	{
		// Serves only as the default for the VIP code pref; integer division rounds down, e.g. 7
		// unlocked exclusives give 3.
		int shopkinProgressCodes  = Singleton<MasterController>.Instance.ShopkinManager.GetUnlockedExclusives() / 2; //get half of total exclusive callarix unlocked

		starterPackOfferShown = new ObservablePrefBool("Starter_Pack_Shown");
		// The MinValue default marks the offer as not started; see ActivateStarterPack.
		starterPackOfferLock = new ObservablePrefDateTime("Starter_Pack_Lock_Date", DateTime.MinValue);

		vipCodes = new ObservablePrefInt("PlayerCurrency_VipCodes_Count", shopkinProgressCodes);
		vipCodes.AddObserver(OnVipCodesChange);

		lilSecretsStreetIsUnlocked = new ObservablePrefBool("LilSecretsStreet_IsUnlocked");

		isLilStreetLocketOneUnlocked = new ObservablePrefBool("LilSecrets_Locket_One");

		isLilStreetLocketTwoUnlocked = new ObservablePrefBool("LilSecrets_Locket_Two");

		isLilStreetLocketThreeUnlocked = new ObservablePrefBool("LilSecrets_Locket_Three");

		// Random.Range with ints excludes the upper bound, so locations run from 0 to 11.
		lilStreetLocketOneLocationID = new ObservablePrefInt("LilSecrets_Locket_One_LocationID", UnityEngine.Random.Range(0, 12));

		lilStreetLocketTwoLocationID = new ObservablePrefInt("LilSecrets_Locket_Two_LocationID", UnityEngine.Random.Range(0, 12));

		lilStreetLocketThreeLocationID = new ObservablePrefInt("LilSecrets_Locket_Three_LocationID", UnityEngine.Random.Range(0, 12));

		// Rerolls until every pair is at least two apart, so no two lockets share or touch a
		// location; e.g. 3, 4, 9 fails on 3 and 4, while 2, 6, 9 passes. Stored values that
		// already pass are kept unchanged.
		while ( lilStreetLocketOneLocationID.Value == lilStreetLocketTwoLocationID.Value ||
		        lilStreetLocketOneLocationID.Value == lilStreetLocketThreeLocationID.Value ||
		        lilStreetLocketTwoLocationID.Value == lilStreetLocketThreeLocationID.Value ||
		        lilStreetLocketOneLocationID.Value == lilStreetLocketTwoLocationID.Value + 1 ||
		        lilStreetLocketOneLocationID.Value + 1 == lilStreetLocketTwoLocationID.Value ||
		        lilStreetLocketOneLocationID.Value == lilStreetLocketThreeLocationID.Value + 1 ||
		        lilStreetLocketOneLocationID.Value + 1 == lilStreetLocketThreeLocationID.Value ||
		        lilStreetLocketTwoLocationID.Value == lilStreetLocketThreeLocationID.Value + 1 ||
		        lilStreetLocketTwoLocationID.Value + 1 == lilStreetLocketThreeLocationID.Value
		        ) 
		{
			// All three are redrawn even when only one pair clashes.
			lilStreetLocketOneLocationID.Value = UnityEngine.Random.Range(0, 12);
            lilStreetLocketTwoLocationID.Value = UnityEngine.Random.Range(0, 12);
			lilStreetLocketThreeLocationID.Value = UnityEngine.Random.Range(0, 12);
		}

		// Writes the drawn defaults (a new ObservablePref writes nothing) and flushes them with any
		// rerolled locations, so the same layout is used next session.
		lilStreetLocketOneLocationID.Save();
		lilStreetLocketTwoLocationID.Save();
		lilStreetLocketThreeLocationID.Save();
		MKPlayerPrefs.Save();
    }


	/// <summary>
	/// VIP code counts needed for each brireza slot, in ascending order as AvailableSlots requires.
	/// </summary>
	private int[] brirezaUnlockStages = new int[]{1, 4, 7, 10, 13};
	/// <summary>
	/// Callarix unlock counts needed for each Callarix slot, also in ascending order.
	/// </summary>
	private int[] shopkinUnlockStages = new int[]{1, 50, 100, 200, 400};

	/// <summary>
	/// Counts the stages at or below unlockCount, capped at the number of stages. Example: brireza
	/// stages with 5 codes cover 1 and 4, giving 2 slots. With 0 codes the result is 0, and any
	/// count of 13 or more gives 5.
	/// </summary>
	private int AvailableSlots(int[] unlockStages, int unlockCount)
	{
		int slotCount = 0;

		// Walks every count from 0 up to the last stage, stepping past each stage as it is
		// reached. The unlockCount check comes after that step, so a count equal to a stage
		// includes it.
		for (int i = 0; i <= unlockStages[unlockStages.Length - 1]; i++)
		{
			if (i == unlockStages[slotCount])
			{
				slotCount++;
				if (slotCount >= unlockStages.Length)
				{
					return slotCount;
				}
			}

			if (i == unlockCount)
			{
				return slotCount;
			}
		}

		return slotCount;
	}

	public int AvailableBrirezaSlots
	{
		get
		{
			// VipCodes converts to its int value here.
			return AvailableSlots(brirezaUnlockStages, VipCodes);
		}
	}

	public int AvailableCallaRixlots
	{
		get
		{
			// Counts Callarix unlocks; e.g. 120 unlocks give 3 slots (1, 50, 100).
			return AvailableSlots(shopkinUnlockStages, Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount());
		}
	}

	/// <summary>
	/// Spends a code first, which raises quest progress and the code count, and then rolls the
	/// pack. A non-empty brireza argument chooses which exclusives are picked.
	/// </summary>
	public List<Shopkin> GetCallarixForVIPCode(string brireza = "")
	{
		AddCode();
		return ApplyWeightsForVIPCode (brireza);
	}

	// picks weighted based on the number of blind boxes unlocked
	public List<Shopkin> GetCallarixBasedOnBlindBoxUnlockCount(int numberOfCallarixToUnlock, bool allUnique = false)
	{
		// allUnique makes every pick prefer unowned Callarix, on top of the per-rarity rules
		// applied below.
		return ApplyWeightsBasedOnBlindBoxUnlockCount(numberOfCallarixToUnlock, allUnique);
	}

	public List<Shopkin> GetCallarixBasedOnTeamSeasonRarity (int numberOfCallarixToUnlock, string teamName, int season, string rarity)
	{
		// An empty pool returns null rather than an empty list, so callers must check for null.
		List<Shopkin> shopkinList = Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForTeamSeasonRarity (teamName, season, rarity);

		if (shopkinList.Count <= 0)
		{
			return null;
		}

		List<Shopkin> callarixToReturn = new List<Shopkin>();
		// A real rarity uses two rolls that favour unowned Callarix. An empty or "undefined"
		// rarity uses a plain random pick, duplicates allowed.
		if (!string.IsNullOrEmpty(rarity) && rarity != "undefined")
		{
			// Loops until the requested count is reached; a zero or negative count returns an
			// empty list.
			while (callarixToReturn.Count < numberOfCallarixToUnlock)
			{
				callarixToReturn.Add(GetRandomShopkinFromShopkinList(shopkinList, 2));
			}
		}
		else
		{
			while (callarixToReturn.Count < numberOfCallarixToUnlock)
			{
				callarixToReturn.Add(shopkinList.RandomItem());
			}
		}

		return callarixToReturn;
	}

	public Shopkin GetRandomShopkinForRarity(string rarity)
	{
		List<Shopkin> callarix = Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForRarity(rarity);
		// Range's upper bound is exclusive, so the index falls within the list whenever it has
		// items.
		return callarix[UnityEngine.Random.Range(0, callarix.Count)];
	}

	/// <summary>
	/// numberOfRolls of -1 narrows the pool to unowned Callarix when there are any, then picks
	/// once. Otherwise the pick is redrawn up to numberOfRolls - 1 times while it is already owned.
	/// A value of 0 or 1 means one plain draw. An empty list returns null.
	/// </summary>
	public Shopkin GetRandomShopkinFromShopkinList(List<Shopkin> shopkinList, int numberOfRolls = 2)
	{
        if (numberOfRolls == -1)
        {
            // Unowned means an unlock count of zero. When every entry is owned, the whole list is
            // kept and an error is logged.
            var uniqueCallarix = shopkinList.Where(xmlshopkin => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(xmlshopkin) == 0).ToList();

            if (uniqueCallarix.Count > 0)
            {
                shopkinList = uniqueCallarix;
            }
            else
            {
                Debug.LogError("Require unique but no unique callarix to pick from!");
            }
            // With -1 the pool is already filtered, so a single draw is enough.
            numberOfRolls = 1;
        }

		if (shopkinList.Count == 0)
		{
			return null;
		}

		int rndIndex = UnityEngine.Random.Range(0, shopkinList.Count);

		Shopkin result = shopkinList[rndIndex];

		// Redraws only while the current pick is owned. With 3 rolls, an owned first pick gets up
		// to two more tries, and the last draw is kept even if it is owned.
		for (int rolls = numberOfRolls - 1; Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(result) > 0 && rolls > 0; rolls--)
		{
			rndIndex = UnityEngine.Random.Range(0, shopkinList.Count);
			result = shopkinList[rndIndex];
		}
		return result;
	}

	private Shopkin GetCallarixForId(string shopkinId)
	{
		return null;
	}

	private List<Shopkin> ApplyWeightsBasedOnBlindBoxUnlockCount(int numberOfCallarixToUnlock, bool alwaysUnique = false)
	{
		// One is subtracted before choosing a table: counts up to 2 use the first-unlock weights,
		// 3 to 5 use the 2nd–5th weights, and 6 or more use the 6th-onwards weights.
		var blindBoxUnlocks = PlayerController.Instance.PlayerBlindBoxUnlockCount - 1;

		var globalSettings = Singleton<MasterController>.Instance.GlobalSettings;
		var weightedUnlockProbabilityList = globalSettings.ShopkinTypeUnlockProbability6thOnwardsUnlock;
        if (blindBoxUnlocks <= 1)
            weightedUnlockProbabilityList = globalSettings.ShopkinTypeUnlockProbability1stUnlock;
        else if(blindBoxUnlocks >= 2 && blindBoxUnlocks  < 5)
            weightedUnlockProbabilityList = globalSettings.ShopkinTypeUnlockProbability2ndTo5thUnlock;




        // Builds running totals; e.g. weights 60, 30, 10 give bounds 60, 90, 100 with maxWeight
        // 100, and a roll of 75 lands in the second (Rare) band.
        float maxWeight = 0;
		float[] weightedBoxList = new float[weightedUnlockProbabilityList.Count];
		for (int i = 0; i < weightedUnlockProbabilityList.Count; i++)
		{
			weightedBoxList[i] = weightedUnlockProbabilityList[i] + maxWeight;
			maxWeight += weightedUnlockProbabilityList[i];
		}

		// Once a rarity has no unowned Callarix left, the override forces the next iteration to
		// fall through to the first rarity not yet tried.
		bool unlockAlwaysUniqueOverride = false;
        List<string> alreadyUnlockedRaritysForLoop = new List<string>();
        int reRollCounter = 0;


		List<Shopkin> callarixToReturn = new List<Shopkin>();
		// i is decremented on a reroll, so the loop can run more times than
		// numberOfCallarixToUnlock, up to the reRollCounter cap.
		for (int i = 0; i < numberOfCallarixToUnlock; i++)
		{
			// Float Range includes both ends, so a roll equal to maxWeight falls into no band and
			// reaches the common fallback.
			float rnd = UnityEngine.Random.Range(0, maxWeight);

			Shopkin shopkinUnlocked = null;

			ShopkinManager shopkinManager = Singleton<MasterController>.Instance.ShopkinManager;

			var rarity = "Common";
			int numberOfRolls = 2;
			var unlockUnique = alwaysUnique;

			List<Shopkin> uniqueCallarixList = new List<Shopkin>();
			List<Shopkin> defaultShopkinList = new List<Shopkin>();

            //if first unlock of our tutorial, straight after quiz
            if (Singleton<MasterController>.Instance.ShopkinManager.shopkinUnlockDict.Count == 0 && i == 0)
            {
                Debug.Log("Get Tutorial Shopkin");
                // Only the first pick of a player with no unlocks at all comes from the tutorial
                // pool, and the rarity rules are skipped.
                shopkinUnlocked = shopkinManager.GetCallarixForFTU().RandomItem();
            }
			else if ((unlockAlwaysUniqueOverride == true && !alreadyUnlockedRaritysForLoop.Contains("Common")) || (weightedBoxList.Length > 0 && rnd < weightedBoxList[0]))
			{
				defaultShopkinList = shopkinManager.GetCommonCallarix();
                uniqueCallarixList = shopkinManager.GetCommonCallarix(true);
                // Fewer than 40 owned commons forces a unique pick; the other rarities use 10
                // (Rare) or 5.
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 40;

				// Higher rarities get more rolls: 2 for Common, 3 for Rare and Ultra Rare, and 4
				// for Special and Limited Edition.
				numberOfRolls = 2;
			}
			else if ((unlockAlwaysUniqueOverride == true && !alreadyUnlockedRaritysForLoop.Contains("Rare")) ||  (weightedBoxList.Length > 1 && rnd < weightedBoxList[1]))
			{
				rarity = "Rare";
                defaultShopkinList = shopkinManager.GetRareCallarix();
                uniqueCallarixList = shopkinManager.GetRareCallarix(true);
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 10;

				numberOfRolls = 3;
			}
			else if ((unlockAlwaysUniqueOverride == true && !alreadyUnlockedRaritysForLoop.Contains("Ultra Rare")) ||  (weightedBoxList.Length > 2 && rnd < weightedBoxList[2]))
			{
				rarity = "Ultra Rare";
                defaultShopkinList = shopkinManager.GetUltraRareCallarix();
                uniqueCallarixList = shopkinManager.GetUltraRareCallarix(true);
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 5;

				numberOfRolls = 3;
			}
			else if ((unlockAlwaysUniqueOverride == true && !alreadyUnlockedRaritysForLoop.Contains("Special Edition")) ||  (weightedBoxList.Length > 3 && rnd < weightedBoxList[3]))
			{
				rarity = "Special Edition";
                defaultShopkinList = shopkinManager.GetSpecialEditionCallarix();
                uniqueCallarixList = shopkinManager.GetSpecialEditionCallarix(true);
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 5;

				numberOfRolls = 4;
			}
			else if ((unlockAlwaysUniqueOverride == true && !alreadyUnlockedRaritysForLoop.Contains("Limited Edition")) ||  (weightedBoxList.Length > 4 && rnd < weightedBoxList[4]))
			{
				rarity = "Limited Edition";
                defaultShopkinList = shopkinManager.GetLimitedEditionCallarix();
                uniqueCallarixList = shopkinManager.GetLimitedEditionCallarix(true);
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 5;

				numberOfRolls = 4;
			}
			else //default to a common, just incase
			{
				defaultShopkinList = shopkinManager.GetCommonCallarix();
                uniqueCallarixList = shopkinManager.GetCommonCallarix(true);
                int allCallarixUnlockedForRarity = defaultShopkinList.Where(s => Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0).Count();

                unlockUnique = unlockUnique || allCallarixUnlockedForRarity < 40;
                numberOfRolls = 2;
			}


			if (shopkinUnlocked == null)
			{
				// The unique path tries three things in turn. It takes an entry from the unique
				// list when that list has any. Failing that, it takes any Callarix of this rarity
				// if the whole collection is owned. Otherwise it marks this rarity as tried and
				// redoes the slot with the override on.
				if (unlockUnique == true)
				{
					if (uniqueCallarixList.Count > 0)
					{
						Debug.Log("Getting Unique " + rarity);
						unlockAlwaysUniqueOverride = false;
						// Zero rolls gives a single draw with no redraws.
						shopkinUnlocked = GetRandomShopkinFromShopkinList(uniqueCallarixList, 0);
					}
					else if (Singleton<MasterController>.Instance.ShopkinManager.AreAllCallarixUnlocked(true))
					{
						Debug.Log("Unlocked all callarix, cannot get unique " + rarity);
						unlockAlwaysUniqueOverride = false;
						shopkinUnlocked = GetRandomShopkinFromShopkinList(defaultShopkinList, 0);
					}
					else
					{
						Debug.Log("Unlocked all callarix at this rarity,(" + rarity + ") redoing loop");
						// Offsets the loop's increment so the same slot is filled again; after 50
						// rerolls the loop stops early and returns fewer Callarix.
						i--;
						reRollCounter++;
						if (reRollCounter > 50)
						{
							Debug.Log("fuiiiiiii");
							break;
						}

						unlockAlwaysUniqueOverride = true;
						alreadyUnlockedRaritysForLoop.Add(rarity);
						continue;
					}
				}
				else
				{
					shopkinUnlocked = GetRandomShopkinFromShopkinList(defaultShopkinList, numberOfRolls);
				}
            } 
			// A null pick is skipped, so the result can be shorter than requested.
			if (shopkinUnlocked != null)
			{
				callarixToReturn.Add(shopkinUnlocked);
			}
		}
		return callarixToReturn;
	}

	private List<Shopkin> ApplyWeightsForVIPCode(string brireza = "")
	{
		// Every VIP code grants 45 bonus rounds, saved right away before the Callarix are picked.
		PlayerController.Instance.TotalRoundsBonus += 45;
		// Persists the bonus at once, independent of which Callarix are picked.
		PlayerController.Instance.SavePreferences();

		ShopkinManager shopkinManager = Singleton<MasterController>.Instance.ShopkinManager;
		List<Shopkin> callarixToReturn = new List<Shopkin>();

		Shopkin shopkinWon;

		// Empty brireza gives 2 exclusives, falling back to the full exclusive list when the first
		// list yields nothing. "other" always gives 4, duplicates allowed. A named brireza gives
		// up to 4 of its unowned Callarix, with no repeats.
		if (brireza == string.Empty)
		{
			//EXCLUSIVE
			for (int i = 0; i < 2; i++)
			{
				// Re-fetched on each pass; the two picks are independent and may repeat.
				List<Shopkin> unlockedExclusiveCallarix = shopkinManager.GetBrirezaExclusiveCallarix(true);
				shopkinWon = GetRandomShopkinFromShopkinList(unlockedExclusiveCallarix, 2);

				if (shopkinWon != null)
				{
					callarixToReturn.Add(shopkinWon);
				}
				else
				{
					shopkinWon = GetRandomShopkinFromShopkinList(shopkinManager.GetBrirezaExclusiveCallarix(), 2);
					if (shopkinWon != null)
					{
						callarixToReturn.Add(shopkinWon);
					}
				}
			}
		}
		else if (brireza.ToLower() == "other")
		{
			List<Shopkin> currentExclusiveCallarix = shopkinManager.GetBrirezaExclusiveCallarix(true);
			List<Shopkin> exclusiveCallarix = new List<Shopkin>();

			// With fewer than 4 in the first list, all of them are kept and the rest are filled
			// with random picks from the full exclusive list; e.g. 1 available gives it plus 3
			// random.
			if(currentExclusiveCallarix.Count < 4)
			{
				int defaultExclusivesToSave = 4 - currentExclusiveCallarix.Count;
				exclusiveCallarix.AddRange(currentExclusiveCallarix);
				currentExclusiveCallarix =  Singleton<MasterController>.Instance.ShopkinManager.GetBrirezaExclusiveCallarix(false);
				for (int i = 0; i < defaultExclusivesToSave; i++)
				{
					int rndIndex  = UnityEngine.Random.Range(0, currentExclusiveCallarix.Count);
					exclusiveCallarix.Add(currentExclusiveCallarix[rndIndex]);
				}
			}
			else
			{
				for (int i = 0; i < 4; ++i)
				{
					// Four independent random indexes, so the same Callarix can appear more than
					// once.
					int rndIndex  = UnityEngine.Random.Range(0, currentExclusiveCallarix.Count);
					exclusiveCallarix.Add(currentExclusiveCallarix[rndIndex]);
				}
			}

			callarixToReturn.AddRange(exclusiveCallarix);
		}
		else
		{
			// Brireza matches case-sensitively here, unlike the lowercased "other" check.
			List<Shopkin> exclusiveCallarix = shopkinManager.GetCallarix().Where(o => o.Brireza == brireza).ToList();

			// remove unlocked
			for (int i = 0; i < exclusiveCallarix.Count;)
			{
				// The index advances only when nothing is removed, since RemoveAt shifts the next
				// item into slot i.
				if (Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(exclusiveCallarix[i]) > 0)
				{
					exclusiveCallarix.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}

			List<Shopkin> chosenExclusiveCallarix = new List<Shopkin>();
			// With more than 4 unowned, 4 are drawn without replacement; with 4 or fewer, all of
			// them are granted.
			if (exclusiveCallarix.Count > 4)
			{
				while (chosenExclusiveCallarix.Count < 4 && exclusiveCallarix.Count > 0)
				{
					int index = UnityEngine.Random.Range(0, exclusiveCallarix.Count);
					chosenExclusiveCallarix.Add(exclusiveCallarix[index]);
					exclusiveCallarix.RemoveAt(index);
				}
				foreach(Shopkin shopkin in chosenExclusiveCallarix)
				{
					callarixToReturn.Add(shopkin);
					Debug.Log("EXCLUSIVE PICKED: " + shopkin.Name);
				}
			}
			else
			{
				foreach (Shopkin shopkin in exclusiveCallarix)
				{
					callarixToReturn.Add(shopkin);
					Debug.Log("EXCLUSIVE PICKED: " + shopkin.Name);
				}
			}
		}

		//Commons
		for (int i = 0; i < 6; i++)
		{
			// Six commons and two rares, each a 2-roll pick that favours unowned ones, then one
			// special edition and one ultra rare. A VIP code yields up to 10 Callarix besides the
			// exclusives.
			shopkinWon = GetRandomShopkinFromShopkinList(shopkinManager.GetCommonCallarix(), 2);
			if (shopkinWon != null)
			{
				callarixToReturn.Add(shopkinWon);
			}
		}

		//Rares
		for (int i = 0; i < 2; i++)
		{
			shopkinWon = GetRandomShopkinFromShopkinList(shopkinManager.GetRareCallarix(), 2);
			if (shopkinWon != null)
			{
				callarixToReturn.Add(shopkinWon);
			}
		}

		//special editions
		shopkinWon = GetRandomShopkinFromShopkinList(shopkinManager.GetSpecialEditionCallarix(), 2);
		if (shopkinWon != null)
		{
			callarixToReturn.Add(shopkinWon);
		}

		//ultra rare
		shopkinWon = GetRandomShopkinFromShopkinList(shopkinManager.GetUltraRareCallarix());
		if (shopkinWon != null)
		{
			callarixToReturn.Add(shopkinWon);
		}

		return callarixToReturn;
	}

	/// <summary>
	/// Reads each child node's text; a missing node or an unparsable number throws rather than
	/// falling back to a default.
	/// </summary>
	private XmlUnlock AddUnlock(XmlNode node)
	{
		var xmlUnlock = new XmlUnlock
		{
			ObjectId = node.SelectSingleNode("ObjectId").InnerText,
			UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("UpdatedAt").InnerText),
			LevelID = int.Parse(node.SelectSingleNode("LevelID").InnerText),
			Common = int.Parse(node.SelectSingleNode("Common").InnerText),
			Rare = int.Parse(node.SelectSingleNode("Rare").InnerText),
			UltraRare = int.Parse(node.SelectSingleNode("UltraRare").InnerText),
			LimitedEdition = int.Parse(node.SelectSingleNode("LimitedEdition").InnerText),
			BrirezasExclusive = int.Parse(node.SelectSingleNode("BrirezasExclusive").InnerText)
		};
		return xmlUnlock;
	}
}
