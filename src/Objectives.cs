/// <summary>
/// Enumerations that objective data is built from: cardinality, reset type, category, character,
/// condition, objective type, quest status and reward type. Only ObjectiveType sets numbers by
/// hand. Its common members count up from 1, and its minigame members count up from 1000. Several
/// later minigame groups are pinned to a number that matches the running count. All the other enums
/// number their members from 0 in the order written, so inserting a member mid-list renumbers every
/// member after it.
/// </summary>
public enum ObjectiveCardinality
{
	Plural,
	Singular
}

public enum ObjectiveResetType
{
	Cumulative,
	SingleRun,
	ConsecutiveDays,
	Ongoing
}
	
public enum ObjectiveCategory
{
	Daily,
	Tutorial,
	Persistent,
	Event,
	
}

public enum ObjectiveCharacter
{
	AppleBlossom,
	CheekyChocolate,
	DLishDonut,
	KookieCookie,
	LippyLips,
	PoppyCorn,
	RainbowBite,
	StrawberryKiss,
	GoogyEgg,
	SammySantaHat,
	Pumpkinella
}

public enum ObjectiveCondition
{
	/// <summary>
	/// None is 0, which is the value an uninitialised field of this type holds.
	/// </summary>
	None,
	GameUnplayed,
	GamesLockedLeft,
	FurnitureUnboughtLeft
}

public enum ObjectiveType
{
	/// <summary>
	/// None is 0, and the Common members after it take 1 to 18, ending with Common_HiddenCoin.
	/// </summary>
	None,
	//- Common

	Common_BonusCoin,
	Common_BuyFurniture,
	Common_Coin,
	Common_CollectShopkin,
	Common_CompleteDailyQuest,
	Common_NewDay,
	Common_OpenGift,
	Common_PlayGame,
	Common_Score,
	Common_TotalDailyQuestsCompleted,
	Common_TotalFurnitureBought,
	Common_TotalHoursPlayed,
	Common_TotalCallarixCollected,
	Common_TotalShopsUnlocked,
	Common_TotalVIPCodes,
	Common_UnlockShop,
	Common_VIPCode,
	Common_HiddenCoin,

	//- Bowling
	Bowling_Candy = 1000,
	/// <summary>
	/// Bowling_Candy above is pinned to 1000, so this is 1001. The groups that follow keep counting
	/// by one, which makes CakeDrop_MatchRow 1004.
	/// </summary>
	Bowling_Pin,
	Bowling_ScoreNoHitPopcorn,
	Bowling_ScoreUnder5,

	//- CakeDrop
	CakeDrop_MatchRow,
	CakeDrop_Minutes,
	CakeDrop_PopWithRainbowCake,
	CakeDrop_RainbowCake,

	//- CandyStore
	CandyStore_NoMissRequestedCandy,
	CandyStore_RequestedCandy,

	//- ChefClub
	ChefClub_AllGreenHits,
	ChefClub_AllOrangeOrGreenHits,
	ChefClub_GreenHit,
	ChefClub_IceCream,
	ChefClub_NoMiss,

	//- DanceParty
	DanceParty_AllGreatOrPerfect,
	DanceParty_FillCombo,
	DanceParty_MissLessThan10,
	DanceParty_MissLessThan5,
	DanceParty_NoMiss,
	DanceParty_Perfect,
	DanceParty_PerfectInARow,

	//- Donutina
	Donutina_JumpDonut,
	Donutina_NoHitDonut,

	//- ItemHunt
	ItemHunt_Gift,
	ItemHunt_GiftNoBumping,

	//- JetGame
	JetGame_AllGoldenTickets,
	JetGame_GoldTicket,
	JetGame_NoHitCloud,
	JetGame_ScoreNoHitCloud,
	JetGame_Ticket,

	//- MatchThree
	MatchThree_MatchShopkin,
	MatchThree_ScoreWithBonusCoin,

	//- PamCake
	PamCake_Pancake,
	PamCake_ScoreInARow,
	PamCake_SpecialPancake,
	PamCake_SpecialPancakesWithoutMissing,

	//- SledGame
	SledGame_Backflip,
	SledGame_Candy,
	SledGame_NoCrash,
	SledGame_ScoreNoCrash,

	//- SmallMart
	SmallMart_BagShopkin,
	SmallMart_BagShopkinInARow,

	//- StationeryShop
	StationeryShop_SavePicture,

	//- FashionBoutique
	FashionBoutique_NoBump,
	FashionBoutique_CollectItemsNoBump,
	FashionBoutique_CollectItems,

	//- TrickOrTreat
	TrickOrTreat_NoMiss,
	TrickOrTreat_TapCostumedCallarix,
	TrickOrTreat_ScoreWithoutMissing,
	
	//- FashionBoutique
	FashionBoutique_ScoreNoHits,
	
	//- GiftRun
	GiftRun_CompleteRun,
	GiftRun_PerfectTaps,

	//- MemoryMatch
	MemoryMatch_CardsMatched = 1053,
	/// <summary>
	/// The 1053 pinned above equals the running count after GiftRun_PerfectTaps (1052). A member
	/// added anywhere earlier would also make GiftRun_PerfectTaps 1053, and two names would then
	/// share one number.
	/// </summary>
	MemoryMatch_TotalCards,
	MemoryMatch_CardsMatchedWithRemainingTime,

	//- Surfing
	Surfing_CollectBottles = 1056,
	/// <summary>
	/// The later group anchors (1056, 1062, 1068 and so on up to 1096) also equal the running
	/// count, so each one fixes where its group starts.
	/// </summary>
	Surfing_CollectBottlesTotal,
	Surfing_SurviveWaves,
	Surfing_ScorePointsSingle,
	Surfing_RevealCoins,
	Surfing_ScorePointsCumulative,

	//- MiniGolf
	MiniGolf_RevealCoins = 1062,
	MiniGolf_ScorePointsSingle,
	MiniGolf_ScorePointsCumulative,
	MiniGolf_ObstaclesCumulative,
	MiniGolf_ObstaclesSingle,
	MiniGolf_FinishedHoles,

	//- LuggageStack
	LuggageStack_ScorePointsSingle = 1068,
	LuggageStack_QuickPlacement,
	LuggageStack_MultiClear,
	LuggageStack_ScorePointsCumulative,

	//- BumperCars
	BumperCars_ScorePointsSingle = 1072,
	BumperCars_NoLosses,
	BumperCars_ScorePointsCumulative,
	BumperCars_PopAll,

	//- Homewares
	Homewares_ScorePointsSingle = 1076,
	Homewares_NoMisses,
	Homewares_ScorePointsCumulative,
	Homewares_ScorePointsCumulativeNoMisses,
	
	//- TrolleyStack
	TrolleyStack_PerfectRoundsCumulative = 1080,
	TrolleyStack_SequencesCumulative,
	TrolleyStack_SequencesSingle,
	TrolleyStack_SequencesCombined,

	//- BoneToss
	BoneToss_NoMisses = 1084,
	BoneToss_NoMissesCumulative,

	//- Sling
	Sling_CompleteLevels = 1086,
	Sling_CompleteAllLevels,
	Sling_CompleteLevelOneAttempt,
	Sling_Bounce,
	Sling_CompleteLevelOneAttemptSingle,
	Sling_PerfectInARow,
	
	//- ShelfRunner
	ShelfRunner_CollectFamily = 1092,
	ShelfRunner_AllMembers,
	ShelfRunner_3OrMore,
	ShelfRunner_AllMembersInARow,

	//- InvitationMatch
	InvitationMatch_CorrectInvs = 1096,
	InvitationMatch_CorrectInvsInARow,
	InvitationMatch_AllCorrect,
	InvitationMatch_AllCorrectInARow
}

public enum QuestStatus
{
	/// <summary>
	/// None is 0, the value a status field holds before anything sets it.
	/// </summary>
	None,
	Seen,
	Claimed,
}

public enum RewardType
{
	Gem,
	Coin,
	Key,
	BlindBox,
}
