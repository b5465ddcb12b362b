// Trolley Stack and the vending machine.
// Trolley Stack: the character picks foods, which light up one after another on the choices panel
// (30 food buttons, one per FoodTypes value, named after it); then the player taps them back in
// order (`click <FoodType>`). Each food button throws a pooled food (a Poolable with a Rigidbody).
// The vending machine: one dispenser per MiniPacks value, the "DroppedItems" holder the dropped
// pack falls into and the back button (`click VendingBackButton`); in the master scene the vending
// panel's three buttons (3 bronze, silver or gold collector coins for a season 1, 2 or 3 pack), the
// mini pack's tap (`click MiniPackTapButton`) and the close button of the figure's details
// (`click ShopkinDetailsCloseButton`).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterTrolleyVending()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    VendingButtons();
            };

            StandIn.Player.RegisterScene("Callarix_TrolleyStack", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject controller = Root("TrolleyStackController", "Callarix.TrolleyStack.TrolleyStackController");
                Set(controller, "Callarix.GameController", "game", Scene("TrolleyStack"));
                // The bonus coin, moved under a tapped food when it turns up.
                GameObject coin = Root("TrolleyCoin", "UICoin");
                coin.SetActive(false);
                Set(controller, "Callarix.GameController", "coinPrefab", coin);

                GameObject character = Root("TrolleyStackObralio", "UnityEngine.Animator", "Callarix.TrolleyStack.TrolleyStackObralio");
                Set(character, "Callarix.TrolleyStack.TrolleyStackObralio", "animator", character);

                // Food prefabs the manager throws, kept under an inactive holder (not in play).
                GameObject prefabs = Root("Prefabs");
                prefabs.SetActive(false);

                GameObject canvas = Root("TrolleyCanvas", "UnityEngine.Canvas");
                GameObject choices = Child(canvas, "Choices", "UnityEngine.Animator");
                Type foodType = game.GetType("Callarix.TrolleyStack.FoodTypes");
                string[] names = Enum.GetNames(foodType);
                var foods = new GameObject[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    GameObject food = Child(choices, names[i], "UnityEngine.UI.Image", "BetterButton");
                    // The correct and the wrong mark.
                    Child(food, "Correct");
                    Child(food, "Wrong");
                    Component button = Add(food, "Callarix.TrolleyStack.Food");
                    Set(button, "FoodType", Enum.Parse(foodType, names[i]));
                    Set(button, "FoodPrefab", Child(prefabs, names[i] + "Food", "Poolable", "UnityEngine.Rigidbody"));
                    Set(button, "button", food);
                    var onClick = new UnityEngine.Events.UnityEvent();
                    onClick.AddListener(() => button.GetType().GetMethod("FoodClicked").Invoke(button, null));
                    Set(food, "BetterButton", "onClickHandler", onClick);
                    foods[i] = food;
                }

                GameObject manager = Root("TrolleyStackGameplayManager", "Callarix.TrolleyStack.TrolleyStackGameplayManager");
                Set(manager, "Callarix.TrolleyStack.TrolleyStackGameplayManager", "obralio", character);
                Set(manager, "Callarix.TrolleyStack.TrolleyStackGameplayManager", "choicesAnimator", choices);
                Set(manager, "Callarix.TrolleyStack.TrolleyStackGameplayManager", "UIFoodTypes", foods);
            });

            StandIn.Player.RegisterScene("Callarix_VendingMachine", () =>
            {
                GameObject camera = Root("Main Camera", "UnityEngine.Camera");
                camera.tag = "MainCamera";
                camera.GetComponent<Camera>().orthographic = true;
                GameObject canvas = Root("VendingCanvas", "UnityEngine.Canvas");
                Child(canvas, "DroppedItems");

                // One dispenser per pack: the pack in the machine and the copy that drops out.
                Type packType = game.GetType("VendingMachine.MiniPacks");
                Type dispenserType = game.GetType("MiniPackDispenser");
                string[] packs = Enum.GetNames(packType);
                Array dispensers = Array.CreateInstance(dispenserType, packs.Length);
                for (int i = 0; i < packs.Length; i++)
                {
                    GameObject dispenser = Child(canvas, packs[i], "MiniPackDispenser");
                    Set(dispenser, "MiniPackDispenser", "miniPack", Enum.Parse(packType, packs[i]));
                    Set(dispenser, "MiniPackDispenser", "static_image", Child(dispenser, "StaticImage", "UnityEngine.UI.Image"));
                    Set(dispenser, "MiniPackDispenser", "dynamic_image", Child(dispenser, "DynamicImage", "UnityEngine.UI.Image", "UnityEngine.Rigidbody2D"));
                    dispensers.SetValue(dispenser.GetComponent(dispenserType), i);
                }

                GameObject controller = Root("VendingController", "VendingMachine.VendingController");
                Set(controller, "VendingMachine.VendingController", "dispensers", dispensers);
                Button(controller, "VendingBackButton", "ReturnToStreet");
            });
        }

        // The vending panel's buttons, the mini pack's tap and the details panel's close button, as
        // wired in the editor, and how the details panel shows.
        static void VendingButtons()
        {
            Transform canvas = GameObject.Find("PanelCanvas")?.transform;
            Transform vending = canvas?.Find("VendingPanel");
            Transform pack = canvas?.Find("MiniPackOpenPanel");
            Transform details = canvas?.Find("ShopkinDetailsPanel");
            if (vending == null || pack == null || details == null || vending.Find("VendingBronzeButton") != null)
                return;
            Button(vending.gameObject, "VendingBronzeButton", "BronzePressed");
            Button(vending.gameObject, "VendingSilverButton", "SilverPressed");
            Button(vending.gameObject, "VendingGoldButton", "GoldPressed");
            Button(pack.gameObject, "MiniPackTapButton", "TapBlindBox");
            if (details.Find("ShopkinDetailsCloseButton") == null)
                Button(details.gameObject, "ShopkinDetailsCloseButton", "Close");
            // The figure's details sit over the opening pack, which keeps running beneath them.
            Set(details.gameObject, "ShopkinDetailsPanel", "panelShowType", Enum.Parse(game.GetType("Panel+PanelShowType"), "Modal"));
        }
    }
}
