/*
 * Holds the player's chosen frosting and topping, maps them to scene objects, creates one random
 * order cupcake, tints a preview of it, and scores the player's cupcake against it. Other code
 * sets myFrosting and myToppings, then calls SetUpMyFrosting or SetUpMyToppings to pick the
 * matching serialized object. The order is built lazily by GetOrderCupcake or explicitly by
 * GenerateOrderCupcake. No method in this class resets orderCupcake to null, so once built the
 * order stays fixed. CompareCupcakes() needs that order to exist, and it snapshots the current
 * selections into myCupcake before counting matches.
 */
using UnityEngine;

namespace Callarix.CupcakeShop
{
    public class CupcakeShopCupcakeManager : MonoBehaviour
    {
        /// <summary>
        /// Snapshot of the player's selections, rebuilt by GenerateMyCupcake on every score check;
        /// it is null until the first call.
        /// </summary>
        private Cupcake myCupcake;
        /// <summary>
        /// The random order; null until GenerateOrderCupcake first runs, and never replaced after
        /// that.
        /// </summary>
        private Cupcake orderCupcake;
        /// <summary>
        /// Written by callers outside this class; SetUpMyFrosting and GenerateMyCupcake read it at
        /// call time.
        /// </summary>
        public CupcakeVariables.FROSTINGS myFrosting { get; set; }

        public CupcakeVariables.TOPPINGS myToppings { get; set; }

        /// <summary>
        /// Object chosen by SetUpMyFrosting; it keeps its previous value if the switch matches no
        /// case.
        /// </summary>
        public GameObject myFrostingPrefab { get; set; }

        public GameObject myToppingsPrefab { get; set; }
        
        /// <summary>
        /// The order preview; SetUpOrderCupcake recolours these two objects, so each needs a
        /// Renderer component.
        /// </summary>
        [SerializeField]
        [Header("Ordered Cupcake")]
        private GameObject ocFrosting;

        [SerializeField]
        private GameObject ocToppings;

        /// <summary>
        /// One object per frosting value, picked by SetUpMyFrosting; a field left unassigned in the
        /// inspector resolves its value to null.
        /// </summary>
        [SerializeField]
        [Header("Frostings")]
        GameObject magentaFrosting;

        [SerializeField]
        GameObject lightPinkFrosting;

        [SerializeField]
        GameObject blueFrosting;
        
        [SerializeField]
        GameObject greenFrosting;

        [SerializeField]
        GameObject purpleFrosting;

        [SerializeField]
        GameObject orangeFrosting;

        [SerializeField]
        GameObject yellowFrosting;

        /// <summary>
        /// One object per topping value; SetUpMyToppings picks one and activates it.
        /// </summary>
        [SerializeField]
        [Header("Toppings")]
        GameObject strawberries;

        [SerializeField]
        GameObject blueBerries;

        [SerializeField]
        GameObject chocolateChips;

        [SerializeField]
        GameObject whiteChocolateChips;

        [SerializeField]
        GameObject roundSprinkles;

        [SerializeField]
        GameObject barSprinkles;

        [SerializeField]
        GameObject glitter;


        /// <summary>
        /// Copies the selections into a new Cupcake, so changes to myFrosting or myToppings after
        /// this call don't affect the scored snapshot until the next call.
        /// </summary>
        public void GenerateMyCupcake()
        {
            Cupcake generatedCupcake = new Cupcake();
            generatedCupcake.cupcakeFrosting = myFrosting;
            generatedCupcake.cupcakeToppings = myToppings;
            myCupcake = generatedCupcake;
        }

        /// <summary>
        /// Maps myFrosting to its serialized object but only stores it; unlike SetUpMyToppings, it
        /// activates nothing.
        /// </summary>
        public void SetUpMyFrosting()
        {
            switch (myFrosting)
            {
                case CupcakeVariables.FROSTINGS.BLUE:

                    myFrostingPrefab = blueFrosting;

                    break;

                case CupcakeVariables.FROSTINGS.GREEN:

                    myFrostingPrefab = greenFrosting;

                    break;

                case CupcakeVariables.FROSTINGS.LIGHT_PINK:

                    myFrostingPrefab = lightPinkFrosting;

                    break;

                case CupcakeVariables.FROSTINGS.MAGENTA:

                    myFrostingPrefab = magentaFrosting ;

                    break;

                case CupcakeVariables.FROSTINGS.ORANGE:

                    myFrostingPrefab = orangeFrosting;

                    break;

                case CupcakeVariables.FROSTINGS.PURPLE:

                    myFrostingPrefab = purpleFrosting;

                    break;

                case CupcakeVariables.FROSTINGS.YELLOW:

                    myFrostingPrefab = yellowFrosting;

                    break;
            }
        }

        public void SetUpMyToppings()
        {
            switch (myToppings)
            {
                case CupcakeVariables.TOPPINGS.STRAWBERRIES:

                    myToppingsPrefab = strawberries ;

                    break;

                case CupcakeVariables.TOPPINGS.BLUE_BERRIES:

                    myToppingsPrefab = blueBerries ;

                    break;

                case CupcakeVariables.TOPPINGS.CHOCOLATE_CHIPS:

                    myToppingsPrefab = chocolateChips;

                    break;

                case CupcakeVariables.TOPPINGS.WHITE_CHOCOLATE_CHIPS:

                    myToppingsPrefab = whiteChocolateChips;

                    break;

                case CupcakeVariables.TOPPINGS.BAR_SPRINGKLES:

                    myToppingsPrefab = barSprinkles;

                    break;

                case CupcakeVariables.TOPPINGS.ROUND_SPRINKLES:

                    myToppingsPrefab = roundSprinkles;

                    break;

                case CupcakeVariables.TOPPINGS.GLITTER:

                    myToppingsPrefab = glitter;

                    break;
            }

            // Activates the chosen topping object; nothing here deactivates an earlier choice, so
            // a second call with a different topping leaves both active.
            myToppingsPrefab.SetActive (true);
        }

        /// <summary>
        /// Lazy accessor: the first call builds and tints the order, and later calls return the
        /// same instance.
        /// </summary>
        public Cupcake GetOrderCupcake()
        {
            if (orderCupcake == null)
            {
                GenerateOrderCupcake();
            }

            return orderCupcake;
        }

        public void GenerateOrderCupcake()
        {
            // The guard keeps the order fixed, so repeated calls neither re-roll the values nor
            // re-tint the preview.
            if (orderCupcake == null)
            {
                Cupcake generatedCupcake = new Cupcake();
                generatedCupcake.cupcakeFrosting = RandomCupcakeColor();
                generatedCupcake.cupcakeToppings = RandomCupcakeToppings();
                // The preview is tinted from the same object that is then stored, so what is shown
                // always matches what is scored.
                SetUpOrderCupcake(generatedCupcake);
                orderCupcake = generatedCupcake;
            }
        }

        private void SetUpOrderCupcake(Cupcake generatedCupcake)
        {
            // White is the fallback colour for a value that matches no case.
            Color orderedFrosting = Color.white;

            Color orderedToppings = Color.white;

            switch (generatedCupcake.cupcakeFrosting)
            {
                case CupcakeVariables.FROSTINGS.MAGENTA:
                    orderedFrosting = Color.magenta;
                    break;
                case CupcakeVariables.FROSTINGS.LIGHT_PINK:
                    // Channels are given as 0–255 and divided by 255: 255, 182, 193 gives about
                    // (1.0, 0.714, 0.757).
                    Color pinkColor = Color.white;
                    pinkColor.r = 255 / 255f;
                    pinkColor.g = 182 / 255f;
                    pinkColor.b = 193 / 255f;

                    orderedFrosting = pinkColor;
                    break;
                case CupcakeVariables.FROSTINGS.BLUE:
                    orderedFrosting = Color.blue;
                    break;
                case CupcakeVariables.FROSTINGS.GREEN:
                    orderedFrosting = Color.green;
                    break;
                case CupcakeVariables.FROSTINGS.PURPLE:
                    // 128/255 is about 0.502, so this yields (0.502, 0, 0.502).
                    Color purpleColor = Color.white;
                    purpleColor.r = 128 / 255f;
                    purpleColor.g = 0;
                    purpleColor.b = 128 / 255f;

                    orderedFrosting = purpleColor;
                    break;
                case CupcakeVariables.FROSTINGS.ORANGE:
                    // 255, 165, 0 gives about (1.0, 0.647, 0).
                    Color orangeColor = Color.white;
                    orangeColor.r = 255 / 255f;
                    orangeColor.g = 165 / 255f;
                    orangeColor.b = 0;

                    orderedFrosting = orangeColor;
                    break;
                case CupcakeVariables.FROSTINGS.YELLOW:
                    orderedFrosting = Color.yellow;
                    break;
            }

            switch (generatedCupcake.cupcakeToppings)
            {
                // Strawberries and bar sprinkles both map to Color.red, so the preview colour
                // alone cannot tell those two orders apart.
                case CupcakeVariables.TOPPINGS.STRAWBERRIES:
                    orderedToppings = Color.red;
                    break;
                case CupcakeVariables.TOPPINGS.CHOCOLATE_CHIPS:
                    orderedToppings = Color.gray;
                    break;
                case CupcakeVariables.TOPPINGS.ROUND_SPRINKLES:
                    orderedToppings = Color.green;
                    break;
                case CupcakeVariables.TOPPINGS.BAR_SPRINGKLES:
                    orderedToppings = Color.red;
                    break;
                case CupcakeVariables.TOPPINGS.GLITTER:
                    orderedToppings = Color.yellow;
                    break;
                case CupcakeVariables.TOPPINGS.BLUE_BERRIES:
                    orderedToppings = Color.blue;
                    break;
                case CupcakeVariables.TOPPINGS.WHITE_CHOCOLATE_CHIPS:
                    orderedToppings = Color.white;
                    break;
            }

            // Reading Renderer.material gives this renderer its own material instance, so the tint
            // doesn't reach other objects that share the material asset.
            ocFrosting.GetComponent<Renderer>().material.color = orderedFrosting;
            ocToppings.GetComponent<Renderer>().material.color = orderedToppings;
        }

        /// <summary>
        /// Returns 0, 1 or 2, one point per matching part. For example, an order of MAGENTA/GLITTER
        /// against a player cupcake of MAGENTA/STRAWBERRIES scores 1. orderCupcake is read without
        /// a null check, so the order must already exist.
        /// </summary>
        public int CompareCupcakes()
        {
            // Refreshes the snapshot first, so the score reflects the selections at the moment of
            // the call.
            GenerateMyCupcake();
            int partsCorrect = 0;
            if (myCupcake.cupcakeFrosting == orderCupcake.cupcakeFrosting)
            {
                partsCorrect++;
            }

            if (myCupcake.cupcakeToppings == orderCupcake.cupcakeToppings)
            {
                partsCorrect++;
            }

            return partsCorrect;
        }

        /// <summary>
        /// All-or-nothing form for any two cupcakes: true only when both frosting and topping
        /// match. Both arguments must be non-null.
        /// </summary>
        public bool CompareCupcakes(Cupcake cupcake1, Cupcake cupcake2)
        {
            if (cupcake1.cupcakeFrosting == cupcake2.cupcakeFrosting &&
                cupcake1.cupcakeToppings == cupcake2.cupcakeToppings)
            {
                return true;
            }

            return false;
        }

        // Generates a random cupcake color
        private CupcakeVariables.FROSTINGS RandomCupcakeColor()
        {
            // The integer overload of Random.Range excludes its upper bound, so seven names yield
            // 0–6. The cast relies on the enum values running from 0 with no gaps.
            return (CupcakeVariables.FROSTINGS)Random.Range(0, System.Enum.GetNames(typeof(CupcakeVariables.FROSTINGS)).Length);
        }
        
        // Generates a random cupcake toppings
        private CupcakeVariables.TOPPINGS RandomCupcakeToppings()
        {
            // Same scheme as the frosting picker: seven names give an index from 0 to 6.
            return (CupcakeVariables.TOPPINGS)Random.Range(0, System.Enum.GetNames(typeof(CupcakeVariables.TOPPINGS)).Length);
        }
    }
}
