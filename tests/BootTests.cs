/*
 * Boots a fresh game and closes the information panel shown on first launch. It then checks that
 * the expected map scene is current and that the HUD is both active in the hierarchy and listed
 * among the panel manager's shown panels. Finally it checks that the HUD's texts match the
 * player's current gems, keys and level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        [Fact]
        public void BootReachesShopvilleWithTheHud()
        {
            TestSetup.FreshStart();
            StandIn.Player.Frames(60);
            // First launch: the information panel waits for the player to close it.
            Assert.True(StandIn.Pointer.Click(Host.Commands.Find("AppInformationCloseButton")));
            StandIn.Player.Frames(120);

            Assert.Equal(Scenes.Shopville, MasterController.Instance.currentGame);
            HUDPanel hud = PanelManager.Instance.GetPanel<HUDPanel>();
            // activePanels is private, so reflection reads it. This proves the HUD is registered
            // as shown, not merely that its object is active.
            var shown = (List<Panel>)typeof(PanelManager).GetField("activePanels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PanelManager.Instance);
            Assert.True(hud.gameObject.activeInHierarchy);
            Assert.Contains(hud, shown);
            var texts = StandIn.Texts.All().ToDictionary(t => t.gameObject.name, t => t.text);
            Assert.Equal(PlayerCurrency.Instance.Gems.Value.ToString(), texts["GemsText"]);
            Assert.Equal(PlayerCurrency.Instance.Keys.Value.ToString(), texts["KeysText"]);
            Assert.Equal(PlayerLevelController.Instance.CurrentLevel.ToString(), texts["LevelText"]);
        }
    }
}
