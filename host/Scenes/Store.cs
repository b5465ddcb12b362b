// The store: the HUD's gem, key and starter-pack buttons and the blind box that open the IAP
// panel's pages, the page tabs, the purchase buttons on the gem, key and specials pages (the
// specials page also sells the Fashion Boutique and Item Hunt shops), the boxes bought with gems
// on the box page (TwoCallarixBox, TenCallarixBox), and the settings panel's restore button, as
// wired in the editor on the master scene's panels.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterStore()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    StoreButtons();
            };
        }

        static void StoreButtons()
        {
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform hud = canvas?.transform.Find("HUDPanel");
            Transform store = canvas?.transform.Find("IAPPanel");
            Transform settings = canvas?.transform.Find("SettingsPanel");
            if (hud == null || store == null || settings == null || hud.Find("GemsButton") != null)
                return;

            // The HUD: the gem and key counters open their pages; the starter-pack offer (shown
            // while the offer runs, with its countdown) opens the specials page.
            Button(hud.gameObject, "GemsButton", "GemButtonPressed");
            Button(hud.gameObject, "KeysButton", "KeyButtonPressed");
            Button(hud.gameObject, "StarterPackButton", "StarterPackButtonPressed");
            GameObject starterButton = hud.Find("StarterPackButton").gameObject;
            Set(hud.gameObject, "HUDPanel", "starterPackButton", starterButton);
            Set(hud.gameObject, "HUDPanel", "starterPackTime_TMP", Child(starterButton, "StarterPackTime", "TMPro.TextMeshProUGUI"));
            DestroyBlank(hud, "starterPackButton");

            // The packs on each page: the product and what the gift panel shows for it.
            Transform gems = store.Find("IAPGemSubPanel");
            PackButton(gems, "gem_pack_1", "Gems", 110);
            PackButton(gems, "gem_pack_2", "Gems", 550);
            PackButton(gems, "gem_pack_3", "Gems", 1100);
            PackButton(gems, "gem_mega_pack", "GemAndKeys", 2200, 30);
            Transform keys = store.Find("IAPKeySubPanel");
            PackButton(keys, "key_pack_1", "Keys", 10);
            PackButton(keys, "key_pack_2", "Keys", 30);
            PackButton(keys, "key_pack_3", "Keys", 50);
            PackButton(keys, "key_pack_4", "Keys", 100);
            PackButton(keys, "key_mega_pack", "KeyAndGems", 200, 300);
            Transform specials = store.Find("IAPSpecialsSubPanel");
            GameObject starter = Child(specials.gameObject, "StarterPack");
            PackButton(starter.transform, "starter_pack", "GemAndKeys", 300, 60);
            Set(specials.gameObject, "IAPSpecialsSubPanel", "starterPackGO", starter);
            Set(specials.gameObject, "IAPSpecialsSubPanel", "starterPackTime_TMP", Child(specials.gameObject, "StarterPackOfferTime", "TMPro.TextMeshProUGUI"));
            DestroyBlank(specials, "starterPackGO");
            // The shops opened by a purchase (IAPController.MysteryStore, PartyStore): nothing to show
            // in the gift panel, the store unlocks.
            PackButton(specials, "mystery_store", "Gems", 0);
            PackButton(specials, "party_store", "Gems", 0);
            Tabs(store);
            Button(store.gameObject, "IAPCloseButton", "Close");

            // The blind box beside the HUD opens the box page, whose boxes are bought with gems.
            Transform bag = canvas.transform.Find("BlindBoxPanel");
            GameObject bagButton = Child(bag.gameObject, "BlindBagButton", "BetterButton");
            DestroyBlank(bag, "blindBoxButton");
            Set(bag.gameObject, "BlindBoxPanel", "blindBoxButton", bagButton);
            var onBag = new UnityEngine.Events.UnityEvent();
            Set(bagButton, "BetterButton", "onClickHandler", onBag);
            Component bagPanel = bag.GetComponent(game.GetType("BlindBoxPanel"));
            onBag.AddListener(() => bagPanel.GetType().GetMethod("BlindBoxButtonPressed").Invoke(bagPanel, null));
            Transform boxes = store.Find("IAPBlindBoxSubPanel");
            GemBox(boxes, "TwoCallarixBox", "TwoCallarix", 100);
            GemBox(boxes, "TenCallarixBox", "TenCallarix", 400);

            // Restore is on the settings panel, which the HUD's settings button opens.
            if (hud.Find("SettingsButton") == null)
                Button(hud.gameObject, "SettingsButton", "SettingsButtonPressed");
            Button(settings.gameObject, "RestorePurchasesButton", "OnClickRestorePurchases");
        }

        // An IAPButton named after its product, with the product's IAPItem asset and a price label.
        static void PackButton(Transform page, string product, string giftType, int amount1, int amount2 = 0)
        {
            // The component goes on once the object sits in its hidden page, so it first wakes
            // (OnEnable shows the price) with its fields set, when the page opens.
            GameObject go = Child(page.gameObject, product);
            Add(go, "IAPButton");
            Set(go, "IAPButton", "iapItem", Resources.Load("IAPItems/" + product, game.GetType("IAPItem")));
            Set(go, "IAPButton", "priceText", Child(go, product + "_Price", "TMPro.TextMeshProUGUI"));
            Set(go, "IAPButton", "giftType", Enum.Parse(game.GetType("GiftOpenPanel+GiftType"), giftType));
            Set(go, "IAPButton", "itemAmount1", amount1);
            Set(go, "IAPButton", "itemAmount2", amount2);
        }

        // A box on the box page: its kind and its price in gems.
        static void GemBox(Transform page, string name, string kind, int cost)
        {
            GameObject go = Child(page.gameObject, name, "BlindBoxButton");
            Set(go, "BlindBoxButton", "boxType", Enum.Parse(game.GetType("BlindBoxButton+BlindBoxType"), kind));
            Set(go, "BlindBoxButton", "cost", cost);
        }

        // The blank the placeholders made for a field the scene now links to its own object.
        static void DestroyBlank(Transform parent, string name)
        {
            Transform blank = parent.Find(name);
            if (blank != null)
                UnityEngine.Object.Destroy(blank.gameObject);
        }
    }
}
