/*
 * Keeps a table of vending packs, each tagged with the seasons it may be drawn in and a team
 * string. GetMiniPack draws a pack allowed for the requested season and asks the ShopkinManager
 * for that team's collectibles in that season. It keeps at most two neighbouring collectibles and
 * starts the dispenser whose miniPack matches. Start must fill the table before any request, and
 * isDispensing, which MiniPackDispenser also sets, blocks key requests while a drop runs.
 */
namespace VendingMachine
{
    using DG.Tweening;
    using TorvaRa;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Linq;

    /// <summary>
    /// Picks a random pack for a requested season, works out which collectibles it unlocks, and
    /// runs the matching dispenser.
    /// </summary>
    public class VendingController : Singleton<VendingController>
    {
        /// <summary>
        /// Set here and by MiniPackDispenser while a drop runs. Update checks it before starting
        /// another drop.
        /// </summary>
        public bool isDispensing;


        /// <summary>
        /// Collectibles for the pack being dispensed, which OnCompleteDrop hands to the panel.
        /// </summary>
        List<Shopkin> unlockCallarix = new List<Shopkin>();

        [SerializeField]
        MiniPackDispenser[] dispensers;

        List<MiniPack> lookupTable;
        /// <summary>
        /// Pack of the current drop, read in OnCompleteDrop to build the sprite path.
        /// </summary>
        MiniPack lastPack;

        /// <summary>
        /// One table entry: the pack type, the seasons it may be drawn in and the team used to look
        /// up its collectibles.
        /// </summary>
        class MiniPack
        {
            public MiniPacks miniPack;
            /// <summary>
            /// These are the seasons the pack can be drawn for. GetMiniPack compares them to
            /// the season it is given.
            /// </summary>
            public int[] seasons;
            public string team;

            public MiniPack(MiniPacks pack, int[] seasons, string team)
            {
                this.miniPack = pack;
                this.seasons = seasons;
                this.team = team;
            }
        }

        /// <summary>
        /// Rebuilds the table from scratch. Entries listing only 2 are drawn only for season 2, and
        /// season 3 has no entries tagged Dairy, Pantry, Cleaning or Health &amp; Beauty.
        /// </summary>
        void FillLookupTable()
        {
            unlockCallarix = new List<Shopkin>();
            lookupTable = new List<MiniPack>();

            lookupTable.Add(new MiniPack(MiniPacks.BakedBitesDonuts, new int[] { 1, 2, 3 }, "Bakery"));
            lookupTable.Add(new MiniPack(MiniPacks.BlueFreshBread, new int[] { 1, 2, 3 }, "Bakery"));
            lookupTable.Add(new MiniPack(MiniPacks.CakeCollectionMix, new int[] { 1, 2, 3 }, "Bakery"));
            lookupTable.Add(new MiniPack(MiniPacks.CookieFavourites, new int[] { 1, 2, 3 }, "Bakery"));
            lookupTable.Add(new MiniPack(MiniPacks.TastyTartsPie, new int[] { 1, 2, 3 }, "Bakery"));
            lookupTable.Add(new MiniPack(MiniPacks.RedOvenFreshBread, new int[] { 1, 2, 3 }, "Bakery"));

            lookupTable.Add(new MiniPack(MiniPacks.ColdNCreamyIceCream, new int[] { 1, 2, 3 }, "Frozen"));
            lookupTable.Add(new MiniPack(MiniPacks.CoolDessertsIceCream, new int[] { 1, 2, 3 }, "Frozen"));
            lookupTable.Add(new MiniPack(MiniPacks.FrostyFavouritesIceCream, new int[] { 1, 2, 3 }, "Frozen"));

            lookupTable.Add(new MiniPack(MiniPacks.CreamyGoodnessMilk, new int[] { 1, 2 }, "Dairy"));
            lookupTable.Add(new MiniPack(MiniPacks.DairyFreshMilk, new int[] { 1, 2 }, "Dairy"));

            lookupTable.Add(new MiniPack(MiniPacks.HappyHomewaresKettle, new int[] { 2, 3 }, "Homewares"));
            lookupTable.Add(new MiniPack(MiniPacks.HandyHomewaresToaster, new int[] { 2, 3 }, "Homewares"));
            lookupTable.Add(new MiniPack(MiniPacks.HouseholdHelpersBlender, new int[] { 2, 3 }, "Homewares"));

            lookupTable.Add(new MiniPack(MiniPacks.PantrySelectionsOil, new int[] { 1, 2 }, "Pantry"));
            lookupTable.Add(new MiniPack(MiniPacks.TastySpreads, new int[] { 1, 2 }, "Pantry"));
            lookupTable.Add(new MiniPack(MiniPacks.MorningBreakfastOs, new int[] { 1, 2 }, "Pantry"));
            lookupTable.Add(new MiniPack(MiniPacks.ChefsChoiceOil, new int[] { 1, 2 }, "Pantry"));
            lookupTable.Add(new MiniPack(MiniPacks.RiseNShinePancakes, new int[] { 1, 2 }, "Pantry"));
            // This pack appears twice, so it is twice as likely to be drawn in seasons 1 and 2.
            lookupTable.Add(new MiniPack(MiniPacks.ChefsChoiceOil, new int[] { 1, 2 }, "Pantry"));

            lookupTable.Add(new MiniPack(MiniPacks.SnapFreshveggies, new int[] { 1, 2, 3 }, "Fruit & veg"));
            lookupTable.Add(new MiniPack(MiniPacks.SqueezedJuice, new int[] { 1, 2, 3 }, "Fruit & veg"));
            lookupTable.Add(new MiniPack(MiniPacks.FruityJuice, new int[] { 1, 2, 3 }, "Fruit & veg"));

            lookupTable.Add(new MiniPack(MiniPacks.SqueakyCleanDetergent, new int[] { 2 }, "Cleaning"));
            lookupTable.Add(new MiniPack(MiniPacks.CuteNClean, new int[] { 2 }, "Cleaning"));
            lookupTable.Add(new MiniPack(MiniPacks.EasyCleanDetergent, new int[] { 2 }, "Cleaning"));

            lookupTable.Add(new MiniPack(MiniPacks.SweetTreats, new int[] { 1, 2, 3 }, "Sweet Treats"));
            lookupTable.Add(new MiniPack(MiniPacks.CandyFun, new int[] { 1, 2, 3 }, "Sweet Treats"));

            lookupTable.Add(new MiniPack(MiniPacks.BathroomTimeSoap, new int[] { 1, 2 }, "Health & Beauty"));

            lookupTable.Add(new MiniPack(MiniPacks.TastyTakout, new int[] { 1, 3 }, "Takeout"));
            lookupTable.Add(new MiniPack(MiniPacks.QuickEats, new int[] { 1, 3 }, "Takeout"));

            lookupTable.Add(new MiniPack(MiniPacks.FashionHats, new int[] { 2, 3 }, "Fashion"));
            lookupTable.Add(new MiniPack(MiniPacks.ShoeStyle, new int[] { 2, 3 }, "Fashion"));

        }

        /// <summary>
        /// Rebuilds unlockCallarix and starts one drop. It needs FillLookupTable to have run first.
        /// </summary>
        public void GetMiniPack(int season)
        {
            unlockCallarix.Clear();
            // Packs are drawn by rejection until one allows the requested season. A season that no
            // pack lists would loop forever.
            MiniPack pack = lookupTable.RandomItem();

            while (!pack.seasons.Contains(season))
            {
                pack = lookupTable.RandomItem();
            }

            Debug.Log(pack.miniPack);
            unlockCallarix.AddRange(Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForTeamSeasonRarity(pack.team, season, string.Empty));

            // An empty result restarts the whole draw by calling itself, and this repeats until a
            // drawn pack yields collectibles.
            if (unlockCallarix.Count == 0)
            {
                GetMiniPack(season);
                return;
            }
                
            // With 5 entries the start is drawn from 0 to 3, so a start of 3 keeps entries 3 and
            // 4. Lists of one or two entries are kept whole.
            if (unlockCallarix.Count > 2)
            {
                // Keeps two neighbouring entries. The start is at most Count minus 2, so the last
                // entry can be included.
                unlockCallarix = unlockCallarix.GetRange(UnityEngine.Random.Range(0, unlockCallarix.Count - 1), 2);
            }

            lastPack = pack;
            // Raised before the drop starts, so Update ignores further key presses.
            isDispensing = true;
            // First throws InvalidOperationException when no dispenser has this pack's miniPack.
            dispensers.First(x => x.miniPack == pack.miniPack).DropItem(OnCompleteDrop);
        }

        public bool IsDispensing()
        {
            return isDispensing;
        }


        /// <summary>
        /// Loads the sprite at Vending/ plus the pack name plus LG from Resources and passes the
        /// kept collectibles to the pack panel, then clears isDispensing.
        /// </summary>
        public void OnCompleteDrop()
        {
            Debug.Log("Vending/" + lastPack.miniPack.ToString() + "LG");


            Singleton<PanelManager>.Instance.GetPanel<MiniPackOpenPanel>().OpenMiniPacks(unlockCallarix, MiniPackOpenPanel.ShopkinUnlockSources.Vending, Resources.Load<Sprite>("Vending/" + lastPack.miniPack.ToString() + "LG"), null);
            isDispensing = false;
        }

        public void ShowInformation()
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.LocalizationManager.GetTermTranslation("VendingMachine/Information"));
        }

        void Update()
        {
            // The digit keys 0, 1 and 2 request seasons 1, 2 and 3, and are ignored while a drop
            // is running.
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                if (!isDispensing)
                    GetMiniPack(1);
            }

            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                if (!isDispensing)
                    GetMiniPack(2);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                if (!isDispensing)
                    GetMiniPack(3);
            }
        }

        public void ReturnToStreet()
        {
            Singleton<MasterController>.Instance.ReturnToStreet(Scenes.VendingMachine);
        }

        /// <summary>
        /// Panels are reloaded and the vending panel is shown before the table is filled. A
        /// GetMiniPack call before this would find no table.
        /// </summary>
        void Start()
        {
            Singleton<PanelManager>.Instance.ReloadAllPanels();
            Singleton<PanelManager>.Instance.ShowPanel<VendingPanel>();
            FillLookupTable();
        }

    }
}
