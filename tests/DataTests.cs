using System.Collections.Generic;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        static MasterController BootMaster()
        {
            StandIn.ParseServer.Reset();
            TestSetup.FreshStart();
            StandIn.Player.Frames(30);
            return MasterController.Instance;
        }

        [Fact]
        public void ManagersLoadTheSeededFiguresAndDrawByTheGlobalWeights()
        {
            MasterController master = BootMaster();
            // Seeds Unity's random generator so the draws below repeat from run to run.
            UnityEngine.Random.InitState(7);
            Assert.True(master.ShopkinManager.LoadedFromServer);
            Assert.Equal(67, master.ShopkinManager.GetCallarix().Count);

            // The very first box holds a tutorial figure; later ones follow the weights.
            Shopkin first = master.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(1)[0];
            Assert.Contains(first, master.ShopkinManager.GetCallarixForFTU());
            master.ShopkinManager.AddUnlockToShopkin(first);
            // Five weights with all of them on the second slot, which the test expects to be rare.
            // All three tiers get this list, so the draw is covered whichever unlock count
            // applies.
            var onlyRare = new List<float> { 0, 100, 0, 0, 0 };
            master.GlobalSettings.ShopkinTypeUnlockProbability1stUnlock = onlyRare;
            master.GlobalSettings.ShopkinTypeUnlockProbability2ndTo5thUnlock = onlyRare;
            master.GlobalSettings.ShopkinTypeUnlockProbability6thOnwardsUnlock = onlyRare;

            Assert.Equal(Shopkin.RARITY_RARE, master.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(1)[0].Rarity);
        }

        [Fact]
        public void ManagersLoadTheLocalFilesWhenTheServerIsAway()
        {
            // Set before booting so the managers fall back to local files. The finally restores it
            // so a failed assertion does not leave later tests offline.
            StandIn.ParseServer.Offline = true;
            try
            {
                MasterController master = BootMaster();
                Assert.False(master.ShopkinManager.LoadedFromServer);
                Assert.Equal(67, master.ShopkinManager.GetCallarix().Count);
                // A positive threshold shows that the global settings also came from the local
                // files.
                Assert.True(master.GlobalSettings.BlindBagUnlockThreshold > 0);
            }
            finally
            {
                StandIn.ParseServer.Offline = false;
            }
        }
    }
}
