/*
 * Thirty TrolleyStack product kinds in alphabetical order, numbered from 0, so BakedBitesDonuts is
 * 0 and TastyTartsPie is 29. Inserting a new kind in its alphabetical place renumbers every kind
 * after it.
 */
namespace Callarix.TrolleyStack
{
	public enum FoodTypes
	{
		BakedBitesDonuts,
		BathroomTimeSoap,
		BlueFreshBread,
		CakeCollectionMix,
		CandyFun,
		ChefsChoiceOil,
		ColdNCreamyIceCream,
		CookieFavourites,
		CoolDessertsIceCream,
		CountryHarvestCan,
		CreamyGoodnessMilk,
		CupcakeTimeBox,
		DairyFreshMilk,
		EasyCleanDetergent,
		FrostyFavouritesIceCream,
		FruityJuice,
		HandyHomewaresToaster,
		HappyHomewaresKettle,
		HouseholdHelpersBlender,
		MixedVegetablesCan,
		MorningBreakfastOs,
		PantrySelectionsOil,
		RedOvenFreshBread,
		RiseNShinePancakes,
		SnapFreshVeggies,
		SqueakyCleanDetergent,
		SqueezedJuice,
		SweetTreats,
		TastySpreads,
		TastyTartsPie
	}
}
