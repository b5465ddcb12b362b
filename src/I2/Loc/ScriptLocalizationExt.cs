/*
 * Turns fixed term keys into localized strings through static properties whose getters call the
 * one-argument Get, which forwards to LocalizationManager.GetTermTranslation with the current
 * language's right-to-left setting. Nested static classes group the properties, and each getter's
 * key is the group path, a slash and the term name: CafeItemStorePanel.Rugs reads
 * "CafeItemStorePanel/Rugs", and Collection_Title.DefaultTitle reads
 * "Collection/Title/DefaultTitle". Nothing is cached, so every read does a fresh lookup and the
 * text follows whatever language LocalizationManager holds at that moment. The other Get overloads
 * let a caller pass the right-to-left flag, line length and number handling directly.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Get the Translation for the given term.
		/// </summary>
        public static string Get(string Term)
        {
            // Reads LocalizationManager.IsRight2Left at call time and passes it as the
            // right-to-left flag, so the same term gets the right-to-left handling only while such
            // a language is active. The 0 line length and false for ignoreNumbers are the defaults
            // that the longer overloads let a caller change. Every property in this class resolves
            // through this overload, including the top-level ones that call Get unqualified.
            return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left, 0, false);
        }

        /// <summary>
        /// Forwards the caller's flag instead of reading IsRight2Left, so passing false skips
        /// whatever GetTermTranslation does for right-to-left text even while a right-to-left
        /// language is active. Line length stays 0 and ignoreNumbers false, as in the one-argument
        /// overload.
        /// </summary>
        public static string Get(string Term, bool FixForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, 0, false);
        }

        /// <summary>
        /// The line length is forwarded untouched next to FixForRTL; the shorter overloads always
        /// pass 0 for it, so this overload differs from Get(Term, FixForRTL) only when a nonzero
        /// length is given.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, false);
        }

        /// <summary>
        /// The only overload that exposes all four arguments of GetTermTranslation; each shorter
        /// one is this call with fixed values, e.g. Get("X") matches Get("X",
        /// LocalizationManager.IsRight2Left, 0, false) evaluated at the same moment. The overloads
        /// call GetTermTranslation directly rather than chaining to one another, so a change to a
        /// default has to be made in each of them.
        /// </summary>
        public static string Get(string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers)
        {
            return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers);
        }

		/// <summary>
		/// Keys are "AppInformationPanel/" followed by the property name, e.g. TermsOfUse reads
		/// "AppInformationPanel/TermsOfUse". Renaming a property leaves its key unchanged, while
		/// editing the key string points the getter at a different term.
		/// </summary>
		public static class AppInformationPanel
		{
			/// <summary>
			/// Each getter calls Get on every read; code that reads a property every frame can keep
			/// the string, but a stored copy will not change when the language does.
			/// </summary>
			public static string Description { get { return ScriptLocalization.Get("AppInformationPanel/Description"); } }
			public static string PrivacyPolicy { get { return ScriptLocalization.Get("AppInformationPanel/PrivacyPolicy"); } }
			public static string TermsOfUse { get { return ScriptLocalization.Get("AppInformationPanel/TermsOfUse"); } }
		}

		/// <summary>
		/// Keys here hold whole sentences with spaces and punctuation, and each property name is
		/// its sentence with every character other than a letter or digit turned into an
		/// underscore, cut at 50 characters. So "Minor bug fixes" becomes Minor_bug_fixes, while
		/// the name of the long keyword-list term stops at its 50th character with a trailing
		/// underscore and no longer shows the rest of its key.
		/// </summary>
		public static class AppstoreText
		{
			/// <summary>
			/// The lookup uses the full sentence in the string, not the shortened name, so changing
			/// even one punctuation mark in the key makes this getter ask for a different term.
			/// </summary>
			public static string It_s_Christmas_in_Shopville__Come_and_play_a_brand { get { return ScriptLocalization.Get("AppstoreText/It's Christmas in Shopville! Come and play a brand new game and complete special quests to get EXCLUSIVE furniture."); } }
			public static string Minor_bug_fixes { get { return ScriptLocalization.Get("AppstoreText/Minor bug fixes"); } }
			public static string See_the_exclusive_season_Callarix_on_the_Event_Str { get { return ScriptLocalization.Get("AppstoreText/See the exclusive season Callarix on the Event Street!"); } }
			public static string brirezas_cupcake_dolls_games_for_girls_collection_ { get { return ScriptLocalization.Get("AppstoreText/brirezas,cupcake,dolls,games for girls,collection,fashion,candy,shopping,cute,shopkin,cooking,fun"); } }
			/// <summary>
			/// Dots in the key become underscores in the name, so v3_1_0 reads
			/// "AppstoreText/v3.1.0".
			/// </summary>
			public static string v3_1_0 { get { return ScriptLocalization.Get("AppstoreText/v3.1.0"); } }
		}

		/// <summary>
		/// A single-term group: TapToOpen reads "BlindBoxOpenPanel/TapToOpen".
		/// </summary>
		public static class BlindBoxOpenPanel
		{
			public static string TapToOpen { get { return ScriptLocalization.Get("BlindBoxOpenPanel/TapToOpen"); } }
		}

		/// <summary>
		/// Names match the key segment exactly where it has no spaces, as with ArmChairs; where it
		/// has spaces they become underscores, so Select_an_item_to_change reads
		/// "CafeItemStorePanel/Select an item to change".
		/// </summary>
		public static class CafeItemStorePanel
		{
			public static string ArmChairs { get { return ScriptLocalization.Get("CafeItemStorePanel/ArmChairs"); } }
			public static string Chairs { get { return ScriptLocalization.Get("CafeItemStorePanel/Chairs"); } }
			public static string CoffeeTables { get { return ScriptLocalization.Get("CafeItemStorePanel/CoffeeTables"); } }
			public static string Couches { get { return ScriptLocalization.Get("CafeItemStorePanel/Couches"); } }
			public static string Decorations { get { return ScriptLocalization.Get("CafeItemStorePanel/Decorations"); } }
			public static string Floors { get { return ScriptLocalization.Get("CafeItemStorePanel/Floors"); } }
			public static string Furniture { get { return ScriptLocalization.Get("CafeItemStorePanel/Furniture"); } }
			public static string GotIt { get { return ScriptLocalization.Get("CafeItemStorePanel/GotIt"); } }
			public static string Rugs { get { return ScriptLocalization.Get("CafeItemStorePanel/Rugs"); } }
			public static string Select_an_item_to_change { get { return ScriptLocalization.Get("CafeItemStorePanel/Select an item to change"); } }
			public static string TVS { get { return ScriptLocalization.Get("CafeItemStorePanel/TVS"); } }
			public static string Tables { get { return ScriptLocalization.Get("CafeItemStorePanel/Tables"); } }
			public static string Trim { get { return ScriptLocalization.Get("CafeItemStorePanel/Trim"); } }
			/// <summary>
			/// No level value is passed here, so the getter returns the text exactly as
			/// GetTermTranslation yields it for this key.
			/// </summary>
			public static string UnlocksAtLevel { get { return ScriptLocalization.Get("CafeItemStorePanel/UnlocksAtLevel"); } }
			public static string Wallpaper { get { return ScriptLocalization.Get("CafeItemStorePanel/Wallpaper"); } }
		}

		/// <summary>
		/// Each property reads "CharacterName/" followed by its own name. The result is the
		/// translated text for the current language, which can differ from the property name.
		/// </summary>
		public static class CharacterName
		{
			public static string AppleBlossom { get { return ScriptLocalization.Get("CharacterName/AppleBlossom"); } }
			public static string BrendaBlender { get { return ScriptLocalization.Get("CharacterName/BrendaBlender"); } }
			public static string Bubbleisha { get { return ScriptLocalization.Get("CharacterName/Bubbleisha"); } }
			public static string Bubbles { get { return ScriptLocalization.Get("CharacterName/Bubbles"); } }
			public static string BunBunSlipper { get { return ScriptLocalization.Get("CharacterName/BunBunSlipper"); } }
			public static string CandyApple { get { return ScriptLocalization.Get("CharacterName/CandyApple"); } }
			public static string CandyKisses { get { return ScriptLocalization.Get("CharacterName/CandyKisses"); } }
			public static string CasperCap { get { return ScriptLocalization.Get("CharacterName/CasperCap"); } }
			public static string CheekyChocolate { get { return ScriptLocalization.Get("CharacterName/CheekyChocolate"); } }
			public static string CheeseLouise { get { return ScriptLocalization.Get("CharacterName/CheeseLouise"); } }
			public static string CupcakeChic { get { return ScriptLocalization.Get("CharacterName/CupcakeChic"); } }
			public static string CupcakeQueen { get { return ScriptLocalization.Get("CharacterName/CupcakeQueen"); } }
			public static string DLishDonut { get { return ScriptLocalization.Get("CharacterName/DLishDonut"); } }
			public static string Donatina { get { return ScriptLocalization.Get("CharacterName/Donatina"); } }
			public static string FairyCrumbs { get { return ScriptLocalization.Get("CharacterName/FairyCrumbs"); } }
			public static string GigiGift { get { return ScriptLocalization.Get("CharacterName/GigiGift"); } }
			public static string GoogyEgg { get { return ScriptLocalization.Get("CharacterName/GoogyEgg"); } }
			public static string Heels { get { return ScriptLocalization.Get("CharacterName/Heels"); } }
			public static string IceCreamDream { get { return ScriptLocalization.Get("CharacterName/IceCreamDream"); } }
			public static string IcecreamKate { get { return ScriptLocalization.Get("CharacterName/IcecreamKate"); } }
			public static string Jessicake { get { return ScriptLocalization.Get("CharacterName/Jessicake"); } }
			public static string Kirstea { get { return ScriptLocalization.Get("CharacterName/Kirstea"); } }
			public static string KookieCookie { get { return ScriptLocalization.Get("CharacterName/KookieCookie"); } }
			public static string LeQuorice { get { return ScriptLocalization.Get("CharacterName/LeQuorice"); } }
			public static string LippyLips { get { return ScriptLocalization.Get("CharacterName/LippyLips"); } }
			public static string LippyLulu { get { return ScriptLocalization.Get("CharacterName/LippyLulu"); } }
			public static string LolliPoppins { get { return ScriptLocalization.Get("CharacterName/LolliPoppins"); } }
			public static string MaKettle { get { return ScriptLocalization.Get("CharacterName/MaKettle"); } }
			public static string MaccaRon { get { return ScriptLocalization.Get("CharacterName/MaccaRon"); } }
			public static string MacyMacaron { get { return ScriptLocalization.Get("CharacterName/MacyMacaron"); } }
			public static string MaryMeringue { get { return ScriptLocalization.Get("CharacterName/MaryMeringue"); } }
			public static string MelTMoment { get { return ScriptLocalization.Get("CharacterName/MelTMoment"); } }
			public static string MilkBud { get { return ScriptLocalization.Get("CharacterName/MilkBud"); } }
			public static string MinnieMintie { get { return ScriptLocalization.Get("CharacterName/MinnieMintie"); } }
			public static string MissPressy { get { return ScriptLocalization.Get("CharacterName/MissPressy"); } }
			public static string MobileMary { get { return ScriptLocalization.Get("CharacterName/MobileMary"); } }
			public static string PamCake { get { return ScriptLocalization.Get("CharacterName/PamCake"); } }
			public static string PennyPencil { get { return ScriptLocalization.Get("CharacterName/PennyPencil"); } }
			public static string PeppaMintChef { get { return ScriptLocalization.Get("CharacterName/PeppaMintChef"); } }
			public static string Pirouetta { get { return ScriptLocalization.Get("CharacterName/Pirouetta"); } }
			public static string Poppette { get { return ScriptLocalization.Get("CharacterName/Poppette"); } }
			public static string PoppyCorn { get { return ScriptLocalization.Get("CharacterName/PoppyCorn"); } }
			public static string Pretzelle { get { return ScriptLocalization.Get("CharacterName/Pretzelle"); } }
			public static string Pumpkinella { get { return ScriptLocalization.Get("CharacterName/Pumpkinella"); } }
			public static string RainbowBite { get { return ScriptLocalization.Get("CharacterName/RainbowBite"); } }
			public static string RainbowKate { get { return ScriptLocalization.Get("CharacterName/RainbowKate"); } }
			public static string RosieBloom { get { return ScriptLocalization.Get("CharacterName/RosieBloom"); } }
			public static string RoyalCupcake { get { return ScriptLocalization.Get("CharacterName/RoyalCupcake"); } }
			public static string SammySantaHat { get { return ScriptLocalization.Get("CharacterName/SammySantaHat"); } }
			public static string SneakyWedge { get { return ScriptLocalization.Get("CharacterName/SneakyWedge"); } }
			public static string SodaPops { get { return ScriptLocalization.Get("CharacterName/SodaPops"); } }
			public static string SprinkleLeeCake { get { return ScriptLocalization.Get("CharacterName/SprinkleLeeCake"); } }
			public static string StrawberryKiss { get { return ScriptLocalization.Get("CharacterName/StrawberryKiss"); } }
			public static string SuzieSundae { get { return ScriptLocalization.Get("CharacterName/SuzieSundae"); } }
			public static string TaraTiara { get { return ScriptLocalization.Get("CharacterName/TaraTiara"); } }
			public static string ToastieBread { get { return ScriptLocalization.Get("CharacterName/ToastieBread"); } }
			public static string WaffleSue { get { return ScriptLocalization.Get("CharacterName/WaffleSue"); } }
			public static string Wishes { get { return ScriptLocalization.Get("CharacterName/Wishes"); } }
		}

		/// <summary>
		/// Because each key is written out in full, correcting the spelling of a property name does
		/// not change the term it reads, while correcting the key string does.
		/// </summary>
		public static class Christmas
		{
			public static string Claim { get { return ScriptLocalization.Get("Christmas/Claim"); } }
			public static string Day { get { return ScriptLocalization.Get("Christmas/Day"); } }
			public static string TwelveDaysOfGivaways { get { return ScriptLocalization.Get("Christmas/TwelveDaysOfGivaways"); } }
		}

		/// <summary>
		/// Four terms read "ChristmasEventPanel/" plus the property name. Each read is a separate
		/// lookup, so a panel that fills all four fields makes four GetTermTranslation calls.
		/// </summary>
		public static class ChristmasEventPanel
		{
			public static string FinalReward { get { return ScriptLocalization.Get("ChristmasEventPanel/FinalReward"); } }
			public static string HelpSammy { get { return ScriptLocalization.Get("ChristmasEventPanel/HelpSammy"); } }
			public static string SubTitle { get { return ScriptLocalization.Get("ChristmasEventPanel/SubTitle"); } }
			public static string Title { get { return ScriptLocalization.Get("ChristmasEventPanel/Title"); } }
		}

		/// <summary>
		/// Text1 to Text3 are separate terms; a caller stepping through them by number has to use
		/// these three properties, or build "ChristmasEventStart/Text" plus the number and pass it
		/// to Get.
		/// </summary>
		public static class ChristmasEventStart
		{
			public static string Text1 { get { return ScriptLocalization.Get("ChristmasEventStart/Text1"); } }
			public static string Text2 { get { return ScriptLocalization.Get("ChristmasEventStart/Text2"); } }
			public static string Text3 { get { return ScriptLocalization.Get("ChristmasEventStart/Text3"); } }
		}

		/// <summary>
		/// The underscore in this class name stands for a slash in the key: both getters read terms
		/// under "Collection/Title/", e.g. DefaultTitle reads "Collection/Title/DefaultTitle".
		/// </summary>
		public static class Collection_Title
		{
			public static string DefaultTitle { get { return ScriptLocalization.Get("Collection/Title/DefaultTitle"); } }
			/// <summary>
			/// The getter takes no arguments, so whatever this text is to be formatted with must be
			/// applied by the caller after it is returned.
			/// </summary>
			public static string PlayersTitleFormat { get { return ScriptLocalization.Get("Collection/Title/PlayersTitleFormat"); } }
		}

		/// <summary>
		/// Five short terms under "DanceParty/". As everywhere in this class, each read resolves
		/// again, so they stay current after a language change without any refresh.
		/// </summary>
		public static class DanceParty
		{
			public static string Combo { get { return ScriptLocalization.Get("DanceParty/Combo"); } }
			public static string Good { get { return ScriptLocalization.Get("DanceParty/Good"); } }
			public static string Great { get { return ScriptLocalization.Get("DanceParty/Great"); } }
			public static string Miss { get { return ScriptLocalization.Get("DanceParty/Miss"); } }
			public static string Perfect { get { return ScriptLocalization.Get("DanceParty/Perfect"); } }
		}

		/// <summary>
		/// Keys read "Donutina/" plus the property name, e.g. TapToJump reads "Donutina/TapToJump".
		/// </summary>
		public static class Donutina
		{
			public static string DoubleTapToJump { get { return ScriptLocalization.Get("Donutina/DoubleTapToJump"); } }
			public static string DoubleTapToTryJump { get { return ScriptLocalization.Get("Donutina/DoubleTapToTryJump"); } }
			public static string LetsPlay { get { return ScriptLocalization.Get("Donutina/LetsPlay"); } }
			public static string TapToJump { get { return ScriptLocalization.Get("Donutina/TapToJump"); } }
		}

		/// <summary>
		/// This group and the next two each hold one term, read as the group name, a slash and the
		/// property name, e.g. ShortVideoCoins reads "DoubleCoinsPanel/ShortVideoCoins".
		/// </summary>
		public static class DoubleCoinsPanel
		{
			public static string ShortVideoCoins { get { return ScriptLocalization.Get("DoubleCoinsPanel/ShortVideoCoins"); } }
		}

		public static class DoubleGiftPanel
		{
			public static string ShortVideoGift { get { return ScriptLocalization.Get("DoubleGiftPanel/ShortVideoGift"); } }
		}

		public static class DoubleShopkinPanel
		{
			public static string ShortVideoShopkin { get { return ScriptLocalization.Get("DoubleShopkinPanel/ShortVideoShopkin"); } }
		}

		/// <summary>
		/// CharacterSpeech1 to CharacterSpeech8 are eight separate terms. Picking one by a number n
		/// from 1 to 8 means calling Get("EndGamePanel/CharacterSpeech" + n), which for n = 3 gives
		/// the same key as CharacterSpeech3.
		/// </summary>
		public static class EndGamePanel
		{
			public static string CharacterSpeech1 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech1"); } }
			public static string CharacterSpeech2 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech2"); } }
			public static string CharacterSpeech3 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech3"); } }
			public static string CharacterSpeech4 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech4"); } }
			public static string CharacterSpeech5 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech5"); } }
			public static string CharacterSpeech6 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech6"); } }
			public static string CharacterSpeech7 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech7"); } }
			public static string CharacterSpeech8 { get { return ScriptLocalization.Get("EndGamePanel/CharacterSpeech8"); } }
			/// <summary>
			/// These getters pass no score or coin values, so any numbers shown beside the returned
			/// text come from the caller.
			/// </summary>
			public static string CoinRewardTitle { get { return ScriptLocalization.Get("EndGamePanel/CoinRewardTitle"); } }
			public static string EndGameTitle { get { return ScriptLocalization.Get("EndGamePanel/EndGameTitle"); } }
			public static string FinalScore { get { return ScriptLocalization.Get("EndGamePanel/FinalScore"); } }
			public static string HighScore { get { return ScriptLocalization.Get("EndGamePanel/HighScore"); } }
		}

		/// <summary>
		/// One term: Title reads "EnterNamePanel/Title".
		/// </summary>
		public static class EnterNamePanel
		{
			public static string Title { get { return ScriptLocalization.Get("EnterNamePanel/Title"); } }
		}

		/// <summary>
		/// Two terms under "EnterVIPPanel/"; UseVIPCode and VIPCode read different keys even though
		/// one name contains the other.
		/// </summary>
		public static class EnterVIPPanel
		{
			public static string UseVIPCode { get { return ScriptLocalization.Get("EnterVIPPanel/UseVIPCode"); } }
			public static string VIPCode { get { return ScriptLocalization.Get("EnterVIPPanel/VIPCode"); } }
		}

		/// <summary>
		/// Text1 and Text2 read "EventOver/Text1" and "EventOver/Text2".
		/// </summary>
		public static class EventOver
		{
			public static string Text1 { get { return ScriptLocalization.Get("EventOver/Text1"); } }
			public static string Text2 { get { return ScriptLocalization.Get("EventOver/Text2"); } }
		}

		/// <summary>
		/// Four terms under "EventQuestPanel/", with BodyText1 and BodyText2 numbered as separate
		/// keys like the other numbered groups.
		/// </summary>
		public static class EventQuestPanel
		{
			public static string BodyText1 { get { return ScriptLocalization.Get("EventQuestPanel/BodyText1"); } }
			public static string BodyText2 { get { return ScriptLocalization.Get("EventQuestPanel/BodyText2"); } }
			public static string Heading { get { return ScriptLocalization.Get("EventQuestPanel/Heading"); } }
			public static string OfferExpired { get { return ScriptLocalization.Get("EventQuestPanel/OfferExpired"); } }
		}

		/// <summary>
		/// Property order has no effect: each getter stands alone and reads "FilterPanel/" plus its
		/// name.
		/// </summary>
		public static class FilterPanel
		{
			public static string Apply { get { return ScriptLocalization.Get("FilterPanel/Apply"); } }
			public static string Header { get { return ScriptLocalization.Get("FilterPanel/Header"); } }
			public static string Reset { get { return ScriptLocalization.Get("FilterPanel/Reset"); } }
			public static string Discovered { get { return ScriptLocalization.Get("FilterPanel/Discovered"); } }
			public static string Favorites { get { return ScriptLocalization.Get("FilterPanel/Favorites"); } }
			public static string Misc { get { return ScriptLocalization.Get("FilterPanel/Misc"); } }
			public static string Rarity { get { return ScriptLocalization.Get("FilterPanel/Rarity"); } }
			public static string Seen { get { return ScriptLocalization.Get("FilterPanel/Seen"); } }
			public static string Series { get { return ScriptLocalization.Get("FilterPanel/Series"); } }
			public static string Team { get { return ScriptLocalization.Get("FilterPanel/Team"); } }
			public static string Undiscovered { get { return ScriptLocalization.Get("FilterPanel/Undiscovered"); } }
		}

		/// <summary>
		/// Keys contain spaces that the property names turn into underscores, so a key ending in
		/// "SDF Pink" has a name ending in SDF_Pink. Like every other getter, these pass
		/// IsRight2Left as the right-to-left flag.
		/// </summary>
		public static class Font
		{
			public static string VAG_Rounded_Bold_SDF { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF"); } }
			public static string VAG_Rounded_Bold_SDF_BlueOutline { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF BlueOutline"); } }
			public static string VAG_Rounded_Bold_SDF_DarkBlueOutline { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF DarkBlueOutline"); } }
			public static string VAG_Rounded_Bold_SDF_Material { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF Material"); } }
			public static string VAG_Rounded_Bold_SDF_Pink { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF Pink"); } }
			public static string VAG_Rounded_Bold_SDF_Purple { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF Purple"); } }
			public static string VAG_Rounded_Bold_SDF_StoreBlueOutline { get { return ScriptLocalization.Get("Font/VAG Rounded Bold SDF StoreBlueOutline"); } }
			/// <summary>
			/// Same rule for this second run of keys: every space becomes an underscore, so a key
			/// ending in "BG Thin Drop Shadow" gives a name ending in BG_Thin_Drop_Shadow.
			/// </summary>
			public static string luckiestguy_SDF_BG { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG"); } }
			public static string luckiestguy_SDF_BG_Header { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Header"); } }
			public static string luckiestguy_SDF_BG_InGameScore { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG InGameScore"); } }
			public static string luckiestguy_SDF_BG_Score { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Score"); } }
			public static string luckiestguy_SDF_BG_Thick { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Thick"); } }
			public static string luckiestguy_SDF_BG_Thin { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Thin"); } }
			public static string luckiestguy_SDF_BG_Thin_Drop_Shadow { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Thin Drop Shadow"); } }
			public static string luckiestguy_SDF_BG_Title_White { get { return ScriptLocalization.Get("Font/luckiestguy SDF BG Title White"); } }
			public static string luckiestguy_SDF_Material { get { return ScriptLocalization.Get("Font/luckiestguy SDF Material"); } }
			public static string luckiestguy_SDF_Pink { get { return ScriptLocalization.Get("Font/luckiestguy SDF Pink"); } }
			public static string luckiestguy_SDF_Purple { get { return ScriptLocalization.Get("Font/luckiestguy SDF Purple"); } }
			public static string luckiestguy_SDF_Rarity_Blue { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Blue"); } }
			public static string luckiestguy_SDF_Rarity_Green { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Green"); } }
			public static string luckiestguy_SDF_Rarity_Pink { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Pink"); } }
			public static string luckiestguy_SDF_Rarity_Purple { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Purple"); } }
			public static string luckiestguy_SDF_Rarity_Teal { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Teal"); } }
			public static string luckiestguy_SDF_Rarity_Yellow { get { return ScriptLocalization.Get("Font/luckiestguy SDF Rarity Yellow"); } }
		}

		/// <summary>
		/// Two terms, Body and Header, read under "ForceUpdatePanel/".
		/// </summary>
		public static class ForceUpdatePanel
		{
			public static string Body { get { return ScriptLocalization.Get("ForceUpdatePanel/Body"); } }
			public static string Header { get { return ScriptLocalization.Get("ForceUpdatePanel/Header"); } }
		}

		/// <summary>
		/// As with Collection_Title, the underscore in the class name is a slash in the key, so
		/// RewardCoins reads "Format/Currency/RewardCoins". No amount is passed, so the text comes
		/// back in its stored form for the current language.
		/// </summary>
		public static class Format_Currency
		{
			public static string RewardCoins { get { return ScriptLocalization.Get("Format/Currency/RewardCoins"); } }
		}

		public static partial class Furniture
		{
			/// <summary>
			/// This nested class is partial, so other parts of it can add terms. Here every key is
			/// "Furniture/" plus the exact property name, underscores included, e.g. ChairS1_Teal
			/// reads "Furniture/ChairS1_Teal".
			/// </summary>
			public static string ArmchairS1_Green { get { return ScriptLocalization.Get("Furniture/ArmchairS1_Green"); } }
			public static string ArmchairS1_Pink { get { return ScriptLocalization.Get("Furniture/ArmchairS1_Pink"); } }
			public static string ArmchairS1_Purple { get { return ScriptLocalization.Get("Furniture/ArmchairS1_Purple"); } }
			public static string ArmchairS1_Teal { get { return ScriptLocalization.Get("Furniture/ArmchairS1_Teal"); } }
			public static string ArmchairS1_White { get { return ScriptLocalization.Get("Furniture/ArmchairS1_White"); } }
			public static string ArmchairS1_Yellow { get { return ScriptLocalization.Get("Furniture/ArmchairS1_Yellow"); } }
			public static string ArmchairS2_Green { get { return ScriptLocalization.Get("Furniture/ArmchairS2_Green"); } }
			public static string ArmchairS2_Pink { get { return ScriptLocalization.Get("Furniture/ArmchairS2_Pink"); } }
			public static string ArmchairS2_PolkaDot { get { return ScriptLocalization.Get("Furniture/ArmchairS2_PolkaDot"); } }
			public static string ArmchairS2_Purple { get { return ScriptLocalization.Get("Furniture/ArmchairS2_Purple"); } }
			public static string ArmchairS2_Teal { get { return ScriptLocalization.Get("Furniture/ArmchairS2_Teal"); } }
			public static string ArmchairS2_White { get { return ScriptLocalization.Get("Furniture/ArmchairS2_White"); } }
			public static string ArmchairS2_Yellow { get { return ScriptLocalization.Get("Furniture/ArmchairS2_Yellow"); } }
			/// <summary>
			/// Names with a theme suffix follow the same rule, so Armchair_Christmas reads
			/// "Furniture/Armchair_Christmas".
			/// </summary>
			public static string Armchair_Christmas { get { return ScriptLocalization.Get("Furniture/Armchair_Christmas"); } }
			public static string ArtLandscape_Halloween { get { return ScriptLocalization.Get("Furniture/ArtLandscape_Halloween"); } }
			public static string ArtLandscape_Callarix01 { get { return ScriptLocalization.Get("Furniture/ArtLandscape_Callarix01"); } }
			public static string ArtLandscape_Callarix02 { get { return ScriptLocalization.Get("Furniture/ArtLandscape_Callarix02"); } }
			public static string ArtLandscape_Shopville { get { return ScriptLocalization.Get("Furniture/ArtLandscape_Shopville"); } }
			public static string ArtLandscape_SledGame { get { return ScriptLocalization.Get("Furniture/ArtLandscape_SledGame"); } }
			public static string ArtPortrait_Christmas { get { return ScriptLocalization.Get("Furniture/ArtPortrait_Christmas"); } }
			public static string ArtPortrait_HeroCallarix { get { return ScriptLocalization.Get("Furniture/ArtPortrait_HeroCallarix"); } }
			public static string ArtPortrait_Callarix01 { get { return ScriptLocalization.Get("Furniture/ArtPortrait_Callarix01"); } }
			public static string ArtPortrait_Callarix02 { get { return ScriptLocalization.Get("Furniture/ArtPortrait_Callarix02"); } }
			public static string ArtPortrait_CallarixVacation { get { return ScriptLocalization.Get("Furniture/ArtPortrait_CallarixVacation"); } }
			public static string ArtPortrait_Brirezas { get { return ScriptLocalization.Get("Furniture/ArtPortrait_Brirezas"); } }
			public static string ChairS1_Green { get { return ScriptLocalization.Get("Furniture/ChairS1_Green"); } }
			public static string ChairS1_Pink { get { return ScriptLocalization.Get("Furniture/ChairS1_Pink"); } }
			public static string ChairS1_PolkaDot { get { return ScriptLocalization.Get("Furniture/ChairS1_PolkaDot"); } }
			public static string ChairS1_Purple { get { return ScriptLocalization.Get("Furniture/ChairS1_Purple"); } }
			public static string ChairS1_Teal { get { return ScriptLocalization.Get("Furniture/ChairS1_Teal"); } }
			public static string ChairS1_White { get { return ScriptLocalization.Get("Furniture/ChairS1_White"); } }
			public static string ChairS1_Wood { get { return ScriptLocalization.Get("Furniture/ChairS1_Wood"); } }
			public static string ChairS1_Yellow { get { return ScriptLocalization.Get("Furniture/ChairS1_Yellow"); } }
			public static string ChairS2_Green { get { return ScriptLocalization.Get("Furniture/ChairS2_Green"); } }
			public static string ChairS2_Metal { get { return ScriptLocalization.Get("Furniture/ChairS2_Metal"); } }
			public static string ChairS2_Pink { get { return ScriptLocalization.Get("Furniture/ChairS2_Pink"); } }
			public static string ChairS2_PolkaDot { get { return ScriptLocalization.Get("Furniture/ChairS2_PolkaDot"); } }
			public static string ChairS2_Purple { get { return ScriptLocalization.Get("Furniture/ChairS2_Purple"); } }
			public static string ChairS2_Teal { get { return ScriptLocalization.Get("Furniture/ChairS2_Teal"); } }
			public static string ChairS2_White { get { return ScriptLocalization.Get("Furniture/ChairS2_White"); } }
			public static string ChairS2_Wood { get { return ScriptLocalization.Get("Furniture/ChairS2_Wood"); } }
			public static string ChairS2_Yellow { get { return ScriptLocalization.Get("Furniture/ChairS2_Yellow"); } }
			public static string Chair_Christmas { get { return ScriptLocalization.Get("Furniture/Chair_Christmas"); } }
			public static string CoffeeTableS1_Green { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Green"); } }
			public static string CoffeeTableS1_Metal { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Metal"); } }
			public static string CoffeeTableS1_Pink { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Pink"); } }
			public static string CoffeeTableS1_PolkaDot { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_PolkaDot"); } }
			public static string CoffeeTableS1_Purple { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Purple"); } }
			public static string CoffeeTableS1_Teal { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Teal"); } }
			public static string CoffeeTableS1_White { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_White"); } }
			public static string CoffeeTableS1_Wood { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Wood"); } }
		}

		/// <summary>
		/// These top-level getters sit outside any group, and their keys carry no slash: each key
		/// equals the property name. The unqualified Get resolves to this class's one-argument
		/// overload, so right-to-left handling follows IsRight2Left as it does for the grouped
		/// properties.
		/// </summary>
		public static string DailyQuestPushNotificationBody1 { get { return Get ("DailyQuestPushNotificationBody1"); } }

		public static string DailyQuestPushNotificationTitle { get { return Get ("DailyQuestPushNotificationTitle"); } }

		/// <summary>
		/// GiftPushNotificationBody1 to GiftPushNotificationBody4 are four separate terms. A caller
		/// choosing one by a number n from 1 to 4 can call Get("GiftPushNotificationBody" + n),
		/// which for n = 2 gives the same key as GiftPushNotificationBody2.
		/// </summary>
		public static string GiftPushNotificationBody1 { get { return Get ("GiftPushNotificationBody1"); } }

		public static string GiftPushNotificationBody2 { get { return Get ("GiftPushNotificationBody2"); } }

		public static string GiftPushNotificationBody3 { get { return Get ("GiftPushNotificationBody3"); } }

		public static string GiftPushNotificationBody4 { get { return Get ("GiftPushNotificationBody4"); } }
	}
}
