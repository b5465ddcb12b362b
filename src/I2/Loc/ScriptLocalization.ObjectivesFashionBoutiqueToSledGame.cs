/*
 * Exposes localized objective texts as typed static properties, so callers write
 * ScriptLocalization.Objectives_GiftRun_Common_Score_Cumulative.Plural instead of a raw key
 * string. Each nested static class mirrors a folder path in a localization key, and each property
 * getter passes its full slash-separated key to the Get method of the enclosing partial class and
 * returns whatever that call returns. Nothing is cached or stored, so there is no shared state and
 * no order of calls to respect, and every read performs a fresh lookup. Keys follow
 * Objectives/<game>/<objective>/<scope>/<form>, with an optional trailing Short segment.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization 
	{
		/// <summary>
		/// A key ending in Plural/Short cannot hang off a Plural property, since a string property
		/// has no members, so the extra level becomes its own class whose name ends in _Plural.
		/// Trace: this class plus Short yields
		/// Objectives/FashionBoutique/FashionBoutique_CollectItemsNoBump/Cumulative/Plural/Short,
		/// which callers reach as a sibling class rather than through a Plural member.
		/// </summary>
		public static class Objectives_FashionBoutique_FashionBoutique_CollectItemsNoBump_Cumulative_Plural
		{
			/// <summary>
			/// Short is taken from the last key segment; the property name alone selects it, and
			/// its value is the term stored under that exact path.
			/// </summary>
			public static string Short
			{
				// The literal string is the only link to the localization data: renaming this
				// class or property changes nothing at runtime, while editing the string changes
				// which term is read.
				get { return ScriptLocalization.Get("Objectives/FashionBoutique/FashionBoutique_CollectItemsNoBump/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// The SingleRun scope parallels Cumulative above: same game and objective, different scope
		/// segment, so the two scopes map to separate terms and separate classes even when their
		/// wording matches.
		/// </summary>
		public static class Objectives_FashionBoutique_FashionBoutique_CollectItemsNoBump_SingleRun
		{
			public static string Plural
			{
				// Only the Plural form is listed for this objective and scope; a caller needing a
				// Singular form has no property in this class for it.
				get { return ScriptLocalization.Get("Objectives/FashionBoutique/FashionBoutique_CollectItemsNoBump/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// This class offers only Singular, the reverse of the classes that offer only Plural;
		/// which forms a class exposes follows from the keys it lists, not from any rule in the
		/// code.
		/// </summary>
		public static class Objectives_FashionBoutique_FashionBoutique_NoBump_SingleRun
		{
			public static string Singular
			{
				// Trace: this getter reads
				// Objectives/FashionBoutique/FashionBoutique_NoBump/SingleRun/Singular; the game
				// name appears twice because the objective segment itself begins with it.
				get { return ScriptLocalization.Get("Objectives/FashionBoutique/FashionBoutique_NoBump/SingleRun/Singular"); }
			}
		}

		/// <summary>
		/// Objectives whose segment starts with Common_ recur under several games, yet the game
		/// segment stays in the key, so GiftRun's coin text is a separate term from the JetGame or
		/// PamCake one and each can be translated on its own.
		/// </summary>
		public static class Objectives_GiftRun_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_GiftRun_Common_Coin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Coin/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// Classes with both Plural and Singular leave the choice of form to the caller, which must
		/// pick by count itself; neither getter looks at a number or formats one into the text.
		/// </summary>
		public static class Objectives_GiftRun_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_PlayGame/Cumulative/Singular"); }
			}
		}

		/// <summary>
		/// For PlayGame the SingleRun scope has only Singular while the Cumulative class above has
		/// both forms, so code that switches scope must also check that the wanted form exists.
		/// </summary>
		public static class Objectives_GiftRun_Common_PlayGame_SingleRun
		{
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_PlayGame/SingleRun/Singular"); }
			}
		}

		/// <summary>
		/// The underscore that joins class-name parts is also the character inside segments such as
		/// Common_Score, so a class name cannot be split back into a key mechanically; the literal
		/// in each getter is the authority.
		/// </summary>
		public static class Objectives_GiftRun_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Score/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// Trace of the Short pattern: Objectives_GiftRun_Common_Score_Cumulative.Plural reads
		/// .../Cumulative/Plural, and this class's Short reads .../Cumulative/Plural/Short, one
		/// segment deeper under the same path.
		/// </summary>
		public static class Objectives_GiftRun_Common_Score_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Score/Cumulative/Plural/Short"); }
			}
		}

		public static class Objectives_GiftRun_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Score/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// Same split as the Cumulative pair above, applied to SingleRun; Short classes exist per
		/// scope, so the SingleRun and Cumulative short texts are separate terms.
		/// </summary>
		public static class Objectives_GiftRun_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// Objective segments that start with the game name, like GiftRun_CompleteRun, are specific
		/// to one game, unlike the Common_ ones; the key repeats the game name in both the game and
		/// objective segments.
		/// </summary>
		public static class Objectives_GiftRun_GiftRun_CompleteRun_SingleRun
		{
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/GiftRun_CompleteRun/SingleRun/Singular"); }
			}
		}

		public static class Objectives_GiftRun_GiftRun_PerfectTaps_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/GiftRun_PerfectTaps/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// PerfectTaps lists only the Cumulative scope, with its Plural term and this Short
		/// variant.
		/// </summary>
		public static class Objectives_GiftRun_GiftRun_PerfectTaps_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/GiftRun/GiftRun_PerfectTaps/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// Homewares lists Score in both scopes but has no _Plural classes, so no Short variant is
		/// reachable through these classes for this game.
		/// </summary>
		public static class Objectives_Homewares_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/Homewares/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_Homewares_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/Homewares/Common_Score/SingleRun/Plural"); }
			}
		}

		public static class Objectives_Homewares_Homewares_NoMisses_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/Homewares/Homewares_NoMisses/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// This objective segment contains the word Cumulative and also sits under the Cumulative
		/// scope; only the fourth segment is the scope, so the repetition inside the objective name
		/// has no bearing on the path.
		/// </summary>
		public static class Objectives_Homewares_Homewares_ScorePointsCumulativeNoMisses_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/Homewares/Homewares_ScorePointsCumulativeNoMisses/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// ItemHunt lists BonusCoin in both forms under SingleRun only; among the classes here, a
		/// Cumulative BonusCoin term appears only under the None game.
		/// </summary>
		public static class Objectives_ItemHunt_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_BonusCoin/SingleRun/Singular"); }
			}
		}

		public static class Objectives_ItemHunt_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_Common_Coin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_Coin/SingleRun/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_PlayGame/Cumulative/Singular"); }
			}
		}

		public static class Objectives_ItemHunt_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/Common_Score/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// ItemHunt_Gift has the fullest shape in this code: a Plural class and a _Plural Short
		/// class for both Cumulative and SingleRun, four terms in all.
		/// </summary>
		public static class Objectives_ItemHunt_ItemHunt_Gift_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_Gift/Cumulative/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_ItemHunt_Gift_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_Gift/Cumulative/Plural/Short"); }
			}
		}

		public static class Objectives_ItemHunt_ItemHunt_Gift_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_Gift/SingleRun/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_ItemHunt_Gift_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_Gift/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// GiftNoBumping is a distinct objective segment from Gift, so its terms live in their own
		/// folder, and nothing in this code falls back to the Gift text.
		/// </summary>
		public static class Objectives_ItemHunt_ItemHunt_GiftNoBumping_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_GiftNoBumping/SingleRun/Plural"); }
			}
		}

		public static class Objectives_ItemHunt_ItemHunt_GiftNoBumping_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/ItemHunt/ItemHunt_GiftNoBumping/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// JetGame repeats ItemHunt's Common_ set of BonusCoin, Coin, PlayGame and Score classes
		/// with the same scopes and forms, and adds a Short variant for SingleRun Score that
		/// ItemHunt lacks.
		/// </summary>
		public static class Objectives_JetGame_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_BonusCoin/SingleRun/Singular"); }
			}
		}

		public static class Objectives_JetGame_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_JetGame_Common_Coin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_Coin/SingleRun/Plural"); }
			}
		}

		public static class Objectives_JetGame_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_PlayGame/Cumulative/Singular"); }
			}
		}

		public static class Objectives_JetGame_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_JetGame_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_Score/SingleRun/Plural"); }
			}
		}

		public static class Objectives_JetGame_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// AllGoldenTickets exposes only Singular; a caller formatting a count for it has no Plural
		/// term here.
		/// </summary>
		public static class Objectives_JetGame_JetGame_AllGoldenTickets_SingleRun
		{
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_AllGoldenTickets/SingleRun/Singular"); }
			}
		}

		public static class Objectives_JetGame_JetGame_GoldTicket_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_GoldTicket/Cumulative/Plural"); }
			}
		}

		public static class Objectives_JetGame_JetGame_NoHitCloud_SingleRun
		{
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_NoHitCloud/SingleRun/Singular"); }
			}
		}

		/// <summary>
		/// ScoreNoHitCloud and NoHitCloud are distinct objective segments, so their terms differ;
		/// only ScoreNoHitCloud has a Short class.
		/// </summary>
		public static class Objectives_JetGame_JetGame_ScoreNoHitCloud_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_ScoreNoHitCloud/SingleRun/Plural"); }
			}
		}

		public static class Objectives_JetGame_JetGame_ScoreNoHitCloud_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_ScoreNoHitCloud/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// Ticket and GoldTicket are separate objectives with separate keys; only Ticket has a
		/// Cumulative Short class.
		/// </summary>
		public static class Objectives_JetGame_JetGame_Ticket_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_Ticket/Cumulative/Plural"); }
			}
		}

		public static class Objectives_JetGame_JetGame_Ticket_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/JetGame/JetGame_Ticket/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// LuggageStack lists Score and its own objectives but no BonusCoin, Coin or PlayGame
		/// classes, and none of its classes has a Short variant.
		/// </summary>
		public static class Objectives_LuggageStack_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/LuggageStack/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_LuggageStack_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/LuggageStack/Common_Score/SingleRun/Plural"); }
			}
		}

		public static class Objectives_LuggageStack_LuggageStack_MultiClear_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/LuggageStack/LuggageStack_MultiClear/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// QuickPlacement is listed only under SingleRun, while MultiClear above is listed only
		/// under Cumulative.
		/// </summary>
		public static class Objectives_LuggageStack_LuggageStack_QuickPlacement_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/LuggageStack/LuggageStack_QuickPlacement/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// MatchThree carries the same Common_ set as JetGame, including the SingleRun Score Short
		/// class.
		/// </summary>
		public static class Objectives_MatchThree_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_BonusCoin/SingleRun/Singular"); }
			}
		}

		public static class Objectives_MatchThree_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_MatchThree_Common_Coin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_Coin/SingleRun/Plural"); }
			}
		}

		public static class Objectives_MatchThree_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_PlayGame/Cumulative/Singular"); }
			}
		}

		public static class Objectives_MatchThree_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_MatchThree_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_Score/SingleRun/Plural"); }
			}
		}

		public static class Objectives_MatchThree_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		public static class Objectives_MatchThree_MatchThree_MatchShopkin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_MatchShopkin/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// Ongoing is a third scope value beside Cumulative and SingleRun; MatchShopkin is listed
		/// under all three, each as its own class and term.
		/// </summary>
		public static class Objectives_MatchThree_MatchThree_MatchShopkin_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_MatchShopkin/Ongoing/Plural"); }
			}
		}

		public static class Objectives_MatchThree_MatchThree_MatchShopkin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_MatchShopkin/SingleRun/Plural"); }
			}
		}

		public static class Objectives_MatchThree_MatchThree_MatchShopkin_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_MatchShopkin/SingleRun/Plural/Short"); }
			}
		}

		public static class Objectives_MatchThree_MatchThree_ScoreWithBonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_ScoreWithBonusCoin/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// ScoreWithBonusCoin keeps the usual SingleRun Plural plus _Plural Short pair.
		/// </summary>
		public static class Objectives_MatchThree_MatchThree_ScoreWithBonusCoin_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MatchThree/MatchThree_ScoreWithBonusCoin/SingleRun/Plural/Short"); }
			}
		}

		public static class Objectives_MemoryMatch_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/Common_BonusCoin/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// CardsMatched has both forms for SingleRun, but its Short class hangs off Singular rather
		/// than Plural, so the next class name ends in _Singular.
		/// </summary>
		public static class Objectives_MemoryMatch_MemoryMatch_CardsMatched_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_CardsMatched/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_CardsMatched/SingleRun/Singular"); }
			}
		}

		public static class Objectives_MemoryMatch_MemoryMatch_CardsMatched_SingleRun_Singular
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_CardsMatched/SingleRun/Singular/Short"); }
			}
		}

		public static class Objectives_MemoryMatch_MemoryMatch_CardsMatchedWithRemainingTime_SingleRun
		{
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_CardsMatchedWithRemainingTime/SingleRun/Singular"); }
			}
		}

		/// <summary>
		/// CardsMatchedWithRemainingTime repeats that Singular-only shape: one Singular term plus a
		/// _Singular class holding its Short variant.
		/// </summary>
		public static class Objectives_MemoryMatch_MemoryMatch_CardsMatchedWithRemainingTime_SingleRun_Singular
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_CardsMatchedWithRemainingTime/SingleRun/Singular/Short"); }
			}
		}

		/// <summary>
		/// TotalCards returns to the Plural and _Plural Short shape, under the Cumulative scope.
		/// </summary>
		public static class Objectives_MemoryMatch_MemoryMatch_TotalCards_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_TotalCards/Cumulative/Plural"); }
			}
		}

		public static class Objectives_MemoryMatch_MemoryMatch_TotalCards_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/MemoryMatch/MemoryMatch_TotalCards/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// The game segment here is the literal None; otherwise these keys and getters follow the
		/// same layout as the per-game ones.
		/// </summary>
		public static class Objectives_None_Common_BonusCoin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_BonusCoin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_BuyFurniture_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_BuyFurniture/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_BuyFurniture/Cumulative/Singular"); }
			}
		}

		public static class Objectives_None_Common_CollectShopkin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_CollectShopkin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_CompleteDailyQuest_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_CompleteDailyQuest/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_HiddenCoin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_HiddenCoin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_HiddenCoin_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_HiddenCoin/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// ConsecutiveDays stands in the scope position, a value used only by this class, so the
		/// layout holds with a different fourth segment.
		/// </summary>
		public static class Objectives_None_Common_NewDay_ConsecutiveDays
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_NewDay/ConsecutiveDays/Plural"); }
			}
		}

		public static class Objectives_None_Common_OpenGift_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_OpenGift/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_PlayGame/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalDailyQuestsCompleted_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalDailyQuestsCompleted/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalDailyQuestsCompleted_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalDailyQuestsCompleted/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// TotalDailyQuestsCompleted has Cumulative Plural, a Cumulative Short class and this
		/// Ongoing Plural; Ongoing has no Short class for it.
		/// </summary>
		public static class Objectives_None_Common_TotalDailyQuestsCompleted_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalDailyQuestsCompleted/Ongoing/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalFurnitureBought_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalFurnitureBought/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalFurnitureBought_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalFurnitureBought/Cumulative/Plural/Short"); }
			}
		}

		public static class Objectives_None_Common_TotalFurnitureBought_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalFurnitureBought/Ongoing/Plural"); }
			}
		}

		/// <summary>
		/// TotalHoursPlayed is the only objective here with Short classes under both forms, _Plural
		/// and _Singular, alongside Cumulative Plural and Singular and an Ongoing Plural.
		/// </summary>
		public static class Objectives_None_Common_TotalHoursPlayed_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalHoursPlayed/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalHoursPlayed/Cumulative/Singular"); }
			}
		}

		public static class Objectives_None_Common_TotalHoursPlayed_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalHoursPlayed/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// Trace: this Short reads
		/// Objectives/None/Common_TotalHoursPlayed/Cumulative/Singular/Short, the singular
		/// counterpart of the _Plural class above.
		/// </summary>
		public static class Objectives_None_Common_TotalHoursPlayed_Cumulative_Singular
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalHoursPlayed/Cumulative/Singular/Short"); }
			}
		}

		public static class Objectives_None_Common_TotalHoursPlayed_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalHoursPlayed/Ongoing/Plural"); }
			}
		}

		/// <summary>
		/// TotalCallarixCollected has a Cumulative Plural and its Short; the segment text is passed
		/// through unchanged, since nothing here maps or rewrites keys.
		/// </summary>
		public static class Objectives_None_Common_TotalCallarixCollected_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalCallarixCollected/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalCallarixCollected_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalCallarixCollected/Cumulative/Plural/Short"); }
			}
		}

		public static class Objectives_None_Common_TotalShopsUnlocked_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalShopsUnlocked/Ongoing/Plural"); }
			}
		}

		/// <summary>
		/// This Short class sits under Ongoing rather than Cumulative: its name ends in
		/// _Ongoing_Plural and its key in Ongoing/Plural/Short.
		/// </summary>
		public static class Objectives_None_Common_TotalShopsUnlocked_Ongoing_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalShopsUnlocked/Ongoing/Plural/Short"); }
			}
		}

		public static class Objectives_None_Common_TotalVIPCodes_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalVIPCodes/Cumulative/Plural"); }
			}
		}

		public static class Objectives_None_Common_TotalVIPCodes_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalVIPCodes/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// TotalVIPCodes is listed under both Cumulative and Ongoing, but only the Cumulative scope
		/// has a Short class.
		/// </summary>
		public static class Objectives_None_Common_TotalVIPCodes_Ongoing
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_TotalVIPCodes/Ongoing/Plural"); }
			}
		}

		/// <summary>
		/// UnlockShop and TotalShopsUnlocked are separate objectives: UnlockShop has Cumulative in
		/// both forms, while TotalShopsUnlocked is listed only under Ongoing.
		/// </summary>
		public static class Objectives_None_Common_UnlockShop_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_UnlockShop/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_UnlockShop/Cumulative/Singular"); }
			}
		}

		public static class Objectives_None_Common_VIPCode_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/None/Common_VIPCode/Cumulative/Plural"); }
			}
		}

		/// <summary>
		/// PamCake carries the same Common_ set as JetGame and MatchThree, followed by its own
		/// PamCake_ objectives.
		/// </summary>
		public static class Objectives_PamCake_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_BonusCoin/SingleRun/Singular"); }
			}
		}

		public static class Objectives_PamCake_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_PamCake_Common_Coin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_Coin/SingleRun/Plural"); }
			}
		}

		public static class Objectives_PamCake_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_PlayGame/Cumulative/Singular"); }
			}
		}

		public static class Objectives_PamCake_Common_Score_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_Score/Cumulative/Plural"); }
			}
		}

		public static class Objectives_PamCake_Common_Score_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_Score/SingleRun/Plural"); }
			}
		}

		public static class Objectives_PamCake_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		public static class Objectives_PamCake_PamCake_Pancake_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_Pancake/Cumulative/Plural"); }
			}
		}

		public static class Objectives_PamCake_PamCake_Pancake_Cumulative_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_Pancake/Cumulative/Plural/Short"); }
			}
		}

		/// <summary>
		/// ScoreInARow is listed only under SingleRun, with a Plural term and a _Plural Short
		/// class.
		/// </summary>
		public static class Objectives_PamCake_PamCake_ScoreInARow_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_ScoreInARow/SingleRun/Plural"); }
			}
		}

		public static class Objectives_PamCake_PamCake_ScoreInARow_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_ScoreInARow/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// SpecialPancake is listed for Cumulative and SingleRun, but only the SingleRun scope has
		/// a Short class.
		/// </summary>
		public static class Objectives_PamCake_PamCake_SpecialPancake_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_SpecialPancake/Cumulative/Plural"); }
			}
		}

		public static class Objectives_PamCake_PamCake_SpecialPancake_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_SpecialPancake/SingleRun/Plural"); }
			}
		}

		public static class Objectives_PamCake_PamCake_SpecialPancake_SingleRun_Plural
		{
			public static string Short
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_SpecialPancake/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// SpecialPancakesWithoutMissing is a separate segment from SpecialPancake and has only a
		/// SingleRun Plural term.
		/// </summary>
		public static class Objectives_PamCake_PamCake_SpecialPancakesWithoutMissing_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/PamCake/PamCake_SpecialPancakesWithoutMissing/SingleRun/Plural"); }
			}
		}

		/// <summary>
		/// TorveDor keys have no scope segment: the path goes straight from the objective to
		/// Plural. The class names therefore have one fewer part than the other games'.
		/// </summary>
		public static class Objectives_TorveDor_Sling_Bounce
		{
			/// <summary>
			/// Trace: Objectives_TorveDor_Sling_Bounce.Plural reads
			/// Objectives/TorveDor/Sling_Bounce/Plural, so the segment before Plural is the
			/// objective, not a scope as it would be for the other games.
			/// </summary>
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/TorveDor/Sling_Bounce/Plural"); }
			}
		}

		public static class Objectives_TorveDor_Sling_CompleteAllLevels
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/TorveDor/Sling_CompleteAllLevels/Plural"); }
			}
		}

		public static class Objectives_TorveDor_Sling_CompleteLevelOneAttempt
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/TorveDor/Sling_CompleteLevelOneAttempt/Plural"); }
			}
		}

		/// <summary>
		/// CompleteLevelOneAttemptSingle is a separate segment from CompleteLevelOneAttempt above;
		/// the shared prefix does not link the two terms.
		/// </summary>
		public static class Objectives_TorveDor_Sling_CompleteLevelOneAttemptSingle
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/TorveDor/Sling_CompleteLevelOneAttemptSingle/Plural"); }
			}
		}

		/// <summary>
		/// Every TorveDor class exposes only Plural; none has Singular or a Short class.
		/// </summary>
		public static class Objectives_TorveDor_Sling_CompleteLevels
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/TorveDor/Sling_CompleteLevels/Plural"); }
			}
		}

		/// <summary>
		/// SledGame returns to the layout with a scope segment, and lists only BonusCoin and Coin
		/// classes.
		/// </summary>
		public static class Objectives_SledGame_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/SledGame/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
				get { return ScriptLocalization.Get("Objectives/SledGame/Common_BonusCoin/SingleRun/Singular"); }
			}
		}

		public static class Objectives_SledGame_Common_Coin_Cumulative
		{
			public static string Plural
			{
				get { return ScriptLocalization.Get("Objectives/SledGame/Common_Coin/Cumulative/Plural"); }
			}
		}

		public static class Objectives_SledGame_Common_Coin_SingleRun
		{
			public static string Plural
			{
				// Trace: this getter reads Objectives/SledGame/Common_Coin/SingleRun/Plural, built
				// the same way as every other key in the class.
				get { return ScriptLocalization.Get("Objectives/SledGame/Common_Coin/SingleRun/Plural"); }
			}
		}

	}
}
