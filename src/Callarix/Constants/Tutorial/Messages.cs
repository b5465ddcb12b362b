/*
 * Text keys for the minigame intro tutorials and Donutina's in-game prompts. Most keys follow the
 * pattern IntroText/ plus a game or shop name plus a step number starting at 1, so a game with
 * three intro steps has keys ending in 1, 2 and 3. The string value, not the member name, is the
 * key, so renaming a member leaves the key unchanged. Because these are const, each value is
 * copied into any assembly that uses it, and a change here takes effect only after those
 * assemblies are rebuilt.
 */
namespace Callarix.Constants.Tutorial
{
	public static class Messages
	{
		public const string FashionBoutiqueIntroText1 = "IntroText/FashionBoutique1";
		public const string FashionBoutiqueIntroText2 = "IntroText/FashionBoutique2";
		public const string HomewaresIntroText1 = "IntroText/Homewares1";
		public const string HomewaresIntroText2 = "IntroText/Homewares2";
		public const string CandyShopIntroText1 = "IntroText/CandyShop1";
		public const string CandyShopIntroText2 = "IntroText/CandyShop2";
		public const string SmallMartIntroText1 = "IntroText/SmallMart1";
		public const string SmallMartIntroText2 = "IntroText/SmallMart2";
		public const string PetkinsParkIntroText1 = "IntroText/PetkinsPark1";
		public const string PetkinsParkIntroText2 = "IntroText/PetkinsPark2";
		public const string DonutinaIntroText1 = "IntroText/Donutina1";
		public const string DonutinaIntroText2 = "IntroText/Donutina2";
		/// <summary>
		/// Donutina has a third intro step.
		/// </summary>
		public const string DonutinaIntroText3 = "IntroText/Donutina3";
		/// <summary>
		/// The four Donutina prompts use a Donutina/ prefix instead of IntroText/ and have no step
		/// number.
		/// </summary>
		public const string DonutinaTapToJump = "Donutina/TapToJump";
		public const string DonutinaLetsPlay = "Donutina/LetsPlay";
		public const string DonutinaDoubleTapToJump = "Donutina/DoubleTapToJump";
		public const string DonutinaDoubleTapToTryJump = "Donutina/DoubleTapToTryJump";
		/// <summary>
		/// CupcakeShop has a single intro key with no step number.
		/// </summary>
		public const string CupcakeShopIntroText = "IntroText/CupcakeShop";
		/// <summary>
		/// StationaryShop has six steps, the longest sequence here. Its values are spelled
		/// StationaryShop, and that spelling is the key.
		/// </summary>
		public const string StationaryShopIntroText1 = "IntroText/StationaryShop1";
		public const string StationaryShopIntroText2 = "IntroText/StationaryShop2";
		public const string StationaryShopIntroText3 = "IntroText/StationaryShop3";
		public const string StationaryShopIntroText4 = "IntroText/StationaryShop4";
		public const string StationaryShopIntroText5 = "IntroText/StationaryShop5";
		public const string StationaryShopIntroText6 = "IntroText/StationaryShop6";
		/// <summary>
		/// This key has no category prefix and no step number, unlike the other keys in this class.
		/// </summary>
		public const string StationaryShopTryOther = "StationaryShopTryOther";
		public const string CakeDropIntroText1 = "IntroText/CakeDrop1";
		public const string CakeDropIntroText2 = "IntroText/CakeDrop2";
		public const string CakeDropIntroText3 = "IntroText/CakeDrop3";
		public const string PamCakeIntroText1 = "IntroText/PamCake1";
		public const string PamCakeIntroText2 = "IntroText/PamCake2";
		public const string ChefClubIntroText1 = "IntroText/ChefClub1";
		public const string ChefClubIntroText2 = "IntroText/ChefClub2";
		public const string ChefClubIntroText3 = "IntroText/ChefClub3";
		public const string BowlingIntroText1 = "IntroText/Bowling1";
		public const string BowlingIntroText2 = "IntroText/Bowling2";
		public const string BowlingIntroText3 = "IntroText/Bowling3";
		/// <summary>
		/// SledGame runs to five steps.
		/// </summary>
		public const string SledGameIntroText1 = "IntroText/SledGame1";
		public const string SledGameIntroText2 = "IntroText/SledGame2";
		public const string SledGameIntroText3 = "IntroText/SledGame3";
		public const string SledGameIntroText4 = "IntroText/SledGame4";
		public const string SledGameIntroText5 = "IntroText/SledGame5";
		public const string MatchThreeIntroText1 = "IntroText/MatchThree1";
		public const string MatchThreeIntroText2 = "IntroText/MatchThree2";
		public const string ItemHuntIntroText1 = "IntroText/ItemHunt1";
		public const string ItemHuntIntroText2 = "IntroText/ItemHunt2";
		public const string ItemHuntIntroText3 = "IntroText/ItemHunt3";
		public const string DancePartyIntroText1 = "IntroText/DanceParty1";
		public const string DancePartyIntroText2 = "IntroText/DanceParty2";
		public const string DancePartyIntroText3 = "IntroText/DanceParty3";
		public const string JetGameIntroText1 = "IntroText/JetGame1";
		public const string JetGameIntroText2 = "IntroText/JetGame2";
		public const string JetGameIntroText3 = "IntroText/JetGame3";
	}
}
