/*
 * Typed read-only view of one "GlobalSettings" row. It holds unlock thresholds and unlock-chance
 * lists, VIP unlock values, coin spawn tuning for walk and hidden modes, gift timing and
 * notification text, and advertising and legal strings. Array fields come back from Parse as
 * List<object> and are converted element by element into int or float lists by
 * GenericListConverter on each read. GetGlobalSettings takes the first row. The since-last-sync
 * variant takes the first row updated at or after a given time, and its task yields null when no
 * row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("GlobalSettings")]
public class POGlobalSettings : ParseObject  {

	public POGlobalSettings() {
	}

    /// <summary>
    /// Getter only; scalar fields like this are read directly with no conversion step.
    /// </summary>
    [ParseFieldName("blindBagUnlockThreshold")]
	public int BlindBagUnlockThreshold
	{
		get
		{
            return GetProperty<int>("BlindBagUnlockThreshold");
		}
	}

    /// <summary>
    /// Each of the three unlock-chance lists is read and converted on its own. Nothing here checks
    /// that their lengths match or that their values add up to any total.
    /// </summary>
    [ParseFieldName("shopkinUnlockChanceGame1")]
    public List<float> ShopkinUnlockChanceGame1
    {
        get
        {
            List<object> list = GetProperty<List<object>>("ShopkinUnlockChanceGame1");

            return GenericListConverter<float>(list, typeof(float));
        }
    }

    [ParseFieldName("shopkinUnlockChanceGame2to5")]
    public List<float> ShopkinUnlockChanceGame2to5
    {
        get
        {
            List<object> list = GetProperty<List<object>>("ShopkinUnlockChanceGame2to5");

            return GenericListConverter<float>(list, typeof(float));
        }
    }

    [ParseFieldName("shopkinUnlockChanceGame6toX")]
    public List<float> ShopkinUnlockChanceGame6toX
    {
        get
        {
            List<object> list = GetProperty<List<object>>("ShopkinUnlockChanceGame6toX");

            return GenericListConverter<float>(list, typeof(float));
        }
    }

    [ParseFieldName("fashionBoutiqueUnlockThreshold")]
	public int FashionBoutiqueUnlockThreshold
	{
		get
		{
            return GetProperty<int>("FashionBoutiqueUnlockThreshold");
		}
	}

    /// <summary>
    /// Read straight as a float, so the stored value must already be numeric.
    /// </summary>
    [ParseFieldName("vipFashionBoutiqueUnlockPercentage")]
	public float VIPFashionBoutiqueUnlockPercentage
	{
		get
		{
            return GetProperty<float>("VIPFashionBoutiqueUnlockPercentage");
		}
	}

    /// <summary>
    /// Converted per element to int; a fractional stored value is rounded to even rather than
    /// truncated.
    /// </summary>
    [ParseFieldName("vipShopkinTypeUnlocks")]
    public List<int> VIPShopkinTypeUnlocks
    {
        get
        {
            List<object> list = GetProperty<List<object>>("VIPShopkinTypeUnlocks");

            return GenericListConverter<int>(list, typeof(int));
        }
    }

    [ParseFieldName("dataVersion")]
    public string DataVersion
    {
        get
        {
            return GetProperty<string>("DataVersion");
        }
    }
    
    [ParseFieldName("coinSpawnTimeWalk")]
	public float CoinSpawnTimeWalk
	{
		get
		{
            return GetProperty<float>("CoinSpawnTimeWalk");
		}
	}

    /// <summary>
    /// Unlike CoinSpawnCountHidden, which is a single int, the walk count is an array and goes
    /// through the converter.
    /// </summary>
    [ParseFieldName("coinSpawnCountWalk")]
    public List<int> CoinSpawnCountWalk
    {
        get
        {
            List<object> list = GetProperty<List<object>>("CoinSpawnCountWalk");

            return GenericListConverter<int>(list, typeof(int));

        }
    }

    [ParseFieldName("coinChancesWalk")]
    public List<float> CoinChancesWalk
    {
        get
        {
            List<object> list = GetProperty<List<object>>("CoinChancesWalk");

            return GenericListConverter<float>(list, typeof(float));
        }
    }
    

    [ParseFieldName("coinSpawnTimeHidden")]
	public float CoinSpawnTimeHidden
	{
		get
		{
            return GetProperty<float>("CoinSpawnTimeHidden");
		}
	}

    /// <summary>
    /// A single value, in contrast to the list used for the walk count.
    /// </summary>
    [ParseFieldName("coinSpawnCountHidden")]
	public int CoinSpawnCountHidden
	{
		get
		{
            return GetProperty<int>("CoinSpawnCountHidden");
		}
	}

    [ParseFieldName("giftWaitMins")]
    public int GiftWaitMins
    {
        get
        {
            return GetProperty<int>("GiftWaitMins");
        }
    }
    
	/// <summary>
	/// GiftCoinsMin and GiftCoinsMax are read separately; nothing here enforces that min is no
	/// greater than max.
	/// </summary>
	[ParseFieldName("giftCoinsMin")]
	public int GiftCoinsMin
	{
		get
		{
            return GetProperty<int>("GiftCoinsMin");
		}
	}

    [ParseFieldName("giftCoinsMax")]
    public int GiftCoinsMax
    {
        get
        {
            return GetProperty<int>("GiftCoinsMax");
        }
    }

    /// <summary>
    /// The notification title and body are returned exactly as stored, with no formatting applied.
    /// </summary>
    [ParseFieldName("giftNotificationTitle")]
    public string GiftNotificationTitle
    {
        get
        {
            return GetProperty<string>("GiftNotificationTitle");
        }
    }

    [ParseFieldName("giftNotificationBody")]
    public string GiftNotificationBody
    {
        get
        {
            return GetProperty<string>("GiftNotificationBody");
        }
    }

    [ParseFieldName("advertisingInfo")]
    public string AdvertisingInfo
    {
        get
        {
            return GetProperty<string>("AdvertisingInfo");
        }
    }

    [ParseFieldName("termsAndConditions")]
    public string TermsAndConditions
    {
        get
        {
            return GetProperty<string>("TermsAndConditions");
        }
    }

    [ParseFieldName("privacyPolicy")]
    public string PrivacyPolicy
    {
        get
        {
            return GetProperty<string>("PrivacyPolicy");
        }
    }

    /// <summary>
    /// Same per-element conversion as in POGameSettings. For example, a stored whole number 1 read
    /// as float gives 1f. A null list throws at list.Count.
    /// </summary>
    List<T> GenericListConverter<T>(List<object> list, Type conversionType) 
    {
        List<T> returnList = new List<T>(list.Count);
        foreach (var i in list)
        {
            returnList.Add((T) Convert.ChangeType(i, conversionType));
        }
        return returnList;
    }

    /// <summary>
    /// FirstAsync faults the task when no row exists, unlike the FirstOrDefaultAsync used in the
    /// sync variant below.
    /// </summary>
    public static Task<POGlobalSettings> GetGlobalSettings()
    {
        ParseQuery<POGlobalSettings> parseQuery = new ParseQuery<POGlobalSettings>();

        return parseQuery.FirstAsync();
    }

    public static Task<POGlobalSettings> GetGlobalSettingsSinceLastSync(DateTime syncDate)
    {
        Task<POGlobalSettings> globalSettings;

        // The try covers only setting up the query. On an exception the message is logged and a
        // null task is returned, so callers must test for null before awaiting.
        try
        {
            ParseQuery<POGlobalSettings> parseQuery = new ParseQuery<POGlobalSettings>();

            globalSettings = parseQuery.WhereGreaterThanOrEqualTo("updatedAt", syncDate).FirstOrDefaultAsync();
        }
        catch (Exception e)
        {
            Debug.Log("___________FAILED Global" + e.Message);
            globalSettings = null;
        }

        return globalSettings;
    }
}
