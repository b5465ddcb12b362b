/*
 * Plain data holder for global settings along with the row's object id and optional update time.
 * Its lists and arrays stay null until assigned, and ToString reports only the identifiers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class XmlGlobalSettings {

	public string ObjectId;
	public DateTime? UpdatedAt;

    public int BlindBagUnlockThreshold;
    public List<float> ShopkinTypeUnlockProbability1stUnlock;
    public List<float> ShopkinTypeUnlockProbability2ndTo5thUnlock;
    public List<float> ShopkinTypeUnlockProbability6thOnwardsUnlock;
    public int FashionBoutiqueUnlockThreshold;
    public float VIPFashionBoutiqueUnlockPercentage;
    public List<int> VIPShopkinTypeUnlocks;
    public float CoinSpawnTimeWalk;
    /// <summary>
    /// These two are arrays, while the same-named properties in POGlobalSettings return lists.
    /// </summary>
    public int[] CoinSpawnCountWalk;
    public float[] CoinChancesWalk;
    public float CoinSpawnTimeHidden;
    public int CoinSpawnCountHidden;
    public int GiftWaitMins;
    public int GiftCoinsMin;
    public int GiftCoinsMax;

    public XmlGlobalSettings() {
	}

	/// <summary>
	/// Only the object id and update time are printed, not any setting values.
	/// </summary>
	public override string ToString ()
	{
		return string.Format ("[XmlGlobalSettings]: ObjectId = {0}, UpdatedAt = {1}", ObjectId, UpdatedAt);
	}
}
