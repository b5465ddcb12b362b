/*
 * Checks panel stacking on the hub: with the parent gate showing, showing More Games deactivates
 * the gate and makes More Games the active panel, and clicking its close button brings the gate
 * back as the active panel.
 */
using Xunit;

namespace Tests
{
    public class PanelTests
    {
        [Fact]
        public void OpeningAPanelHidesTheOneBeforeAndClosingItBringsItBack()
        {
            TestSetup.BootToHub();
            PanelManager panels = PanelManager.Instance;
            ParentGatePanel gate = panels.GetPanel<ParentGatePanel>();
            MoreGamesPanel moreGames = panels.GetPanel<MoreGamesPanel>();

            gate.Show();
            // Frames run after each show and click, before the checks read the panels' state.
            StandIn.Player.Frames(2);
            moreGames.Show();
            StandIn.Player.Frames(2);
            Assert.False(gate.gameObject.activeSelf);
            Assert.Same(moreGames, panels.GetActivePanel());

            StandIn.Pointer.Click(Host.Commands.Find("MoreGamesCloseButton"));
            StandIn.Player.Frames(2);
            Assert.True(gate.gameObject.activeSelf);
            Assert.Same(gate, panels.GetActivePanel());
        }
    }
}
