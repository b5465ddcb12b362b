/*
 * The mini packs the vending machine drops. Each name is also part of its picture's Resources path,
 * "Vending/" + name + "LG", so a name must not change.
 */
namespace VendingMachine
{
    public enum MiniPacks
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
        CreamyGoodnessMilk,
        CuteNClean,
        DairyFreshMilk,
        EasyCleanDetergent,
        FashionHats,
        FrostyFavouritesIceCream,
        FruityJuice,
        HandyHomewaresToaster,
        HappyHomewaresKettle,
        HouseholdHelpersBlender,
        MorningBreakfastOs,
        PantrySelectionsOil,
        QuickEats,
        RedOvenFreshBread,
        RiseNShinePancakes,
        ShoeStyle,
        SnapFreshveggies,
        SqueakyCleanDetergent,
        SqueezedJuice,
        SweetTreats,
        TastySpreads,
        TastyTakout,
        TastyTartsPie
    }
}
