/*
 * Defines a cupcake as one frosting plus one topping, each taken from a seven-member enum whose
 * values run from 0 to 6. The random order code casts integers straight to these enums, so
 * reordering or adding members changes which values it can produce.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.CupcakeShop
{
    public class Cupcake
    {
        public CupcakeVariables.FROSTINGS cupcakeFrosting;

        public CupcakeVariables.TOPPINGS cupcakeToppings;
    }

    public class CupcakeVariables
    {
        public enum FROSTINGS
        {
            MAGENTA,
            LIGHT_PINK,
            BLUE,
            GREEN,
            PURPLE,
            ORANGE,
            YELLOW
        }

        public enum TOPPINGS
        {
            STRAWBERRIES,
            CHOCOLATE_CHIPS,
            ROUND_SPRINKLES,
            BAR_SPRINGKLES,
            GLITTER,
            BLUE_BERRIES,
            WHITE_CHOCOLATE_CHIPS
        }

        public TOPPINGS myCupcakeToppings;

        public FROSTINGS myCupcakeFrosting;
    }
}
