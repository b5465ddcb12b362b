/*
 * Plain holder of game-wide configuration values, each a public field with no logic. ToString
 * reports only ObjectId and UpdatedAt.
 */
using System;

#region GlobalSettings class

/// <summary>
/// Xml global settings.
/// Holds all the initial data to configure the game.
/// </summary>
public class GlobalSettings{

    public String ObjectId;
    /// <summary>
    /// Nullable; an unset value prints as empty in ToString.
    /// </summary>
    public DateTime? UpdatedAt;

	/// <summary>
	/// GameController.CoinSpawnAllowed stops coin spawns once the player's total reaches this value
	/// minus 3.
	/// </summary>
	public Int32 BlindBagUnlockThreshold;

	public System.Collections.Generic.List<float> ShopkinTypeUnlockProbability1stUnlock;
	public System.Collections.Generic.List<float> ShopkinTypeUnlockProbability2ndTo5thUnlock;
	public System.Collections.Generic.List<float> ShopkinTypeUnlockProbability6thOnwardsUnlock;

	public Int32 FashionBoutiqueUnlockThreshold;
	public Single VIPFashionBoutiqueUnlockPercentage;
	public System.Collections.Generic.List<int> VIPShopkinTypeUnlocks;

    public Single CoinSpawnTimeWalk;
    public Int32 CoinSpawnCountWalk;
    public float[] CoinChancesWalk;

	public Single CoinSpawnTimeHidden;
	public Int32 CoinSpawnCountHidden;

	public Int32 CoinSpawnMaxWalk;

	public Int32 GiftWaitMins;
	public Int32 GiftCoinsMin;
	public Int32 GiftCoinsMax;

    public override String ToString() {
        return String.Format("[XmlGlobalSettings]: ObjectId = {0}, UpdatedAt = {1}", ObjectId, UpdatedAt);
    }
}

#endregion
