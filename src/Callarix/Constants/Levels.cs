/*
 * Defines string constants for level identifiers. Each value carries the Callarix_ prefix except
 * Shopville's.
 */
namespace Callarix.Constants
{
    /// <summary>
    /// Holds only const fields, so callers use them as Levels.CandyShop without creating an
    /// instance.
    /// </summary>
    public class Levels
    {

        public const string CandyShop = "Callarix_CandyShop";
        public const string CupcakeShop = "Callarix_CupcakeShop";
        public const string HomeWares = "Callarix_HomeWares";
        public const string SmallMart = "Callarix_SmallMart";
        public const string FashionBoutique = "Callarix_FashionBoutique";
        public const string PetkinsPark = "Callarix_PetkinsPark";
        public const string StationeryShop = "Callarix_StationeryShop";
        public const string Donutina = "Callarix_Donutina";
        public const string CakeDrop = "Callarix_CakeDrop";
        public const string PamCake = "Callarix_PamCake";
        public const string ChefClub = "Callarix_ChefClub";
        public const string Bowling = "Callarix_Bowling";
        public const string SledGame = "Callarix_SledGame";

        /// <summary>
        /// Unlike the other values, this one has no Callarix_ prefix.
        /// </summary>
        public const string Shopville = "ShopvilleChristmas";
    }
}
