/*
 * Extends the hub's start-up so that the first visit to LilSecretsStreet shows a welcome speech
 * bubble, only once.
 */
using DG.Tweening;
using UnityEngine;

namespace Callarix.Hub
{
    public class LilSecretsStreetHub : HubController
    {
        protected override void InitGame()
        {
            // The base set-up runs before the first-visit check.
            base.InitGame();

            if (!PlayerController.Instance.HasGameBeenVisited(this.game))
            {
                // Have we loaded this game yet?
                if (this.game == Scenes.LilSecretsStreet)
                {
                    // Show welcome message
                    Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("LilSecretsStreet/WelcomeBody", ShopkinRendererController.RendererCharacter.LolitaPops, null);
                    // Marking the game as visited and saving right away keeps the welcome from
                    // appearing again on later loads.
                    PlayerController.Instance.MarkGameAsVisited(this.game);
                    PlayerController.Instance.SavePreferences();
                }
            }
        }
    }
}
