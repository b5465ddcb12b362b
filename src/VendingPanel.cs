/*
 * Lets the player trade collector coins for mini packs. Each of the three buttons spends 3 coins
 * of its own kind and requests pack 1, 2 or 3 from the vending controller. Update writes the three
 * coin balances to their labels every frame. Start fills the tier labels with the localized season
 * term formatted with 1, 2 and 3.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

using I2.Loc;

public class VendingPanel : Panel {
    [SerializeField] private TextMeshProUGUI bronze;
    [SerializeField] private TextMeshProUGUI silver;
    [SerializeField] private TextMeshProUGUI gold;

    [SerializeField] private TextMeshProUGUI bronzeAvailable;
    [SerializeField] private TextMeshProUGUI silverAvailable;
    [SerializeField] private TextMeshProUGUI goldAvailable;

    public void BronzePressed() {
        // Presses are ignored while a pack is being dispensed, so taps during a dispense spend
        // nothing.
        if (Singleton<VendingMachine.VendingController>.Instance.IsDispensing()) {
            return;
        }
        // With fewer than 3 coins nothing happens; with 5, the balance drops to 2 before the pack
        // is requested.
        if (Singleton<PlayerCurrency>.Instance.CollectorsCoinsBronze.Value >= 3) {
            Singleton<PlayerCurrency>.Instance.CollectorsCoinsBronze.Value -= 3;
            Singleton<VendingMachine.VendingController>.Instance.GetMiniPack(1);
        }
    }

    public void SilverPressed() {
        if (Singleton<VendingMachine.VendingController>.Instance.IsDispensing()) {
            return;
        }
        if (Singleton<PlayerCurrency>.Instance.CollectorsCoinsSilver.Value >= 3) {
            Singleton<PlayerCurrency>.Instance.CollectorsCoinsSilver.Value -= 3;
            Singleton<VendingMachine.VendingController>.Instance.GetMiniPack(2);
        }
    }

    public void GoldPressed() {
        if (Singleton<VendingMachine.VendingController>.Instance.IsDispensing()) {
            return;
        }
        if (Singleton<PlayerCurrency>.Instance.CollectorsCoinsGold.Value >= 3) {
            Singleton<PlayerCurrency>.Instance.CollectorsCoinsGold.Value -= 3;
            Singleton<VendingMachine.VendingController>.Instance.GetMiniPack(3);
        }
    }

    void Update() {
        bronzeAvailable.text = Singleton<PlayerCurrency>.Instance.CollectorsCoinsBronze.Value.ToString();
        silverAvailable.text = Singleton<PlayerCurrency>.Instance.CollectorsCoinsSilver.Value.ToString();
        goldAvailable.text = Singleton<PlayerCurrency>.Instance.CollectorsCoinsGold.Value.ToString();
    }

    private void Start() {
        // The season number is inserted at the translated term's {0} placeholder.
        bronze.text = string.Format(LocalizationManager.GetTermTranslation("StationeryStop/Season"), "1");
        silver.text = string.Format(LocalizationManager.GetTermTranslation("StationeryStop/Season"), "2");
        gold.text = string.Format(LocalizationManager.GetTermTranslation("StationeryStop/Season"), "3");
    }
}
