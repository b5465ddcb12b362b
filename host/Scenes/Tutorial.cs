// The first-time tutorial's steps: TutorialManager's tutorialStates, set in the master scene from the
// step assets in Resources/Tutorial/, in the order of their file names; what its steps reach: the
// speech bubble's texts and tap, the HUD buttons a step points at, and on the map (when the map's
// own scene does not hold them) the character renderer and the camera's ray caster.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        // The HUD button in the HUD panel's field, made a better button wired to the HUD's handler,
        // unless it already is one.
        static void HudButton(Component hudPanel, string field, string method)
        {
            GameObject button = (GameObject)hudPanel.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(hudPanel);
            if (button == null || button.GetComponent(game.GetType("BetterButton")) != null)
                return;
            var handler = new UnityEngine.Events.UnityEvent();
            Set(Add(button, "BetterButton"), "onClickHandler", handler);
            System.Reflection.MethodInfo call = hudPanel.GetType().GetMethod(method);
            handler.AddListener(() => call.Invoke(hudPanel, null));
        }

        static void RegisterTutorial()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                // The hub's character renderer, which the tutorial's speech bubble (and the hub's
                // start) show their character with.
                if (scene.name == "Shopville" && UnityEngine.Object.FindObjectOfType(game.GetType("ShopkinRendererController")) == null)
                    StandIn.Placeholders.Fill(Root("ShopkinRendererController", "ShopkinRendererController"));
                // The map camera's ray caster, which each step's camera lock (TutorialStateBase
                // .DisableCameraPanning) reaches on the map; the map's own scene work may add it first.
                if (scene.name == "Shopville" && UnityEngine.Object.FindObjectOfType(game.GetType("OverworldCameraRayCaster")) == null)
                    StandIn.Placeholders.Fill(Add(GameObject.Find("Main Camera"), "OverworldCameraRayCaster").gameObject);
                if (scene.name != "MasterScene")
                    return;
                Type manager = game.GetType("TutorialManager");
                Component tutorial = UnityEngine.Object.FindObjectOfType(manager) as Component;
                if (tutorial == null)
                    return;
                Type step = game.GetType("TutorialStateBase");
                UnityEngine.Object[] steps = Resources.LoadAll("Tutorial", step);
                Array states = Array.CreateInstance(step, steps.Length);
                Array.Copy(steps, states, steps.Length);
                Set(tutorial, "tutorialStates", states);

                // The speech bubble's texts (the character's name and the message), and the tap on
                // the bubble or the gif that moves on (Close).
                Transform canvas = GameObject.Find("PanelCanvas").transform;
                GameObject bubble = canvas.Find("SpeechBubblePanel").gameObject;
                foreach (string field in new[] { "shopkinName", "message" })
                {
                    GameObject text = Child(bubble, field, "TMPro.TextMeshProUGUI", "I2.Loc.Localize");
                    Set(bubble, "SpeechBubblePanel", field, text.GetComponent(typeof(I2.Loc.Localize)));
                }
                Button(bubble, "SpeechBubbleButton", "Close");
                Button(canvas.Find("GifPanel").gameObject, "GifButton", "Close");
                // The unlock offer for a locked shop (WaitForStoreUnlockOnStreet): buy it, or close.
                Button(canvas.Find("UnlockShopPanel").gameObject, "UnlockStoreButton", "UnlockStore");
                Button(canvas.Find("UnlockShopPanel").gameObject, "UnlockShopCloseButton", "Close");
                // The HUD buttons a step locks onto and pulses: buttons, wired to the HUD's handlers.
                GameObject hud = canvas.Find("HUDPanel").gameObject;
                Component hudPanel = hud.GetComponent(game.GetType("HUDPanel"));
                foreach (string[] pair in new[] { new[] { "questButton", "QuestsButtonPressed" }, new[] { "cafeButton", "CafeButtonPressed" },
                    new[] { "cafeHalfButton", "CafeButtonPressed" }, new[] { "getItemsButton", "GetItemsButtonPressed" }, new[] { "customizeButton", "CustomiseButtonPressed" } })
                    HudButton(hudPanel, pair[0], pair[1]);

                // Both sit over the HUD or the game's screen without displacing it.
                object modal = Enum.Parse(game.GetType("Panel+PanelShowType"), "Modal");
                Set(bubble, "SpeechBubblePanel", "panelShowType", modal);
                Set(canvas.Find("GifPanel").gameObject, "GifPanel", "panelShowType", modal);
                // The new player's reward bags (TutorialStatePlayedYourFirstGame): a figure's details
                // sit over the bag opening, whose tap timer (EnableTap) unlocks the details' close.
                Set(canvas.Find("ShopkinDetailsPanel").gameObject, "ShopkinDetailsPanel", "panelShowType", modal);
            };
        }
    }
}
