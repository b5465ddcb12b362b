/*
 * Receives store purchase events from MKIAPManager, shows the matching progress, result and error
 * dialogs, and grants currency or unlocks for completed purchases. Initialize registers the object
 * as the listener. Start, after a one-second delay and any scene transition, readies the store and
 * processes pending purchases, so their grants arrive after startup. Special offer amounts are
 * stored by SetupSpecial and read back when that special's purchase succeeds. A VIP purchase is
 * saved as an unclaimed flag that reopens the VIP entry panel on each start while it stays set.
 */
using TorvaRa;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPController : PersistentSingleton<IAPController>, IPurchaseEventsListener
{
  /// <summary>
  /// Public product IDs. DoublerIAP has the same value as the string GiftOpenPanel checks to double
  /// coin gifts automatically.
  /// </summary>
  public const string MysteryStore = "mystery_store";
  public const string PartyStore = "party_store";
  public const string AllCreativeIAP = "creative_all";
  public const string DoublerIAP = "doubler";

  /// <summary>
  /// Currency packs, each granted in OnPurchaseSuccess.
  /// </summary>
  private const string GEM_PACK_ONE = "gem_pack_1";
  private const string GEM_PACK_TWO = "gem_pack_2";
  private const string GEM_PACK_THREE = "gem_pack_3";
  private const string GEM_PACK_MEGA = "gem_mega_pack";

  private const string KEY_PACK_ONE = "key_pack_1";
  private const string KEY_PACK_TWO = "key_pack_2";
  private const string KEY_PACK_THREE = "key_pack_3";
  private const string KEY_PACK_FOUR = "key_pack_4";
  private const string KEY_PACK_MEGA = "key_mega_pack";

  private const string STARTER_PACK = "starter_pack";
    /// <summary>
    /// Special offer IDs whose contents are set at run time through SetupSpecial.
    /// </summary>
    private const string SPECIAL_01 = "special_01";
    private const string SPECIAL_02 = "special_02";
    private const string SPECIAL_03 = "special_03";
    private const string SPECIAL_04 = "special_04";

    /// <summary>
    /// Gem and key amounts for each special, written by SetupSpecial and read by OnPurchaseSuccess.
    /// </summary>
    private Special special1;
    private Special special2;
    private Special special3;
    private Special special4;

    public const string VIPPack = "vipcode";

  /// <summary>
  /// Shop prices in gems. OnPurchaseSuccess also uses two of them as key amounts: KEY_PACK_FOUR
  /// grants 100 keys and KEY_PACK_MEGA 200.
  /// </summary>
  public const int SHOPKIN_GEM_PRICE_COMMON = 100;
  public const int SHOPKIN_GEM_PRICE_RARE = 130;
  public const int SHOPKIN_GEM_PRICE_ULTRA_RARE = 160;
  public const int SHOPKIN_GEM_PRICE_SPECIAL_EDITION = 160;
  public const int SHOPKIN_GEM_PRICE_LIMITED_EDITION = 200;

    public void SetupSpecial(string friendlyID, GiftOpenPanel.GiftType giftType, int amount)
    {
        // Replaces the stored amounts for one special. Only the Gems and Keys types fill an
        // amount; any other type stores zero for both, and an unknown ID changes nothing. For
        // example SetupSpecial("special_02", Keys, 40) stores 0 gems and 40 keys.
        switch (friendlyID)
        {
            case SPECIAL_01:
                special1 = new Special();
                special1.gems = (giftType == GiftOpenPanel.GiftType.Gems ? amount : 0);
                special1.keys = (giftType == GiftOpenPanel.GiftType.Keys ? amount : 0);
                break;
            case SPECIAL_02:
                special2 = new Special();
                special2.gems = (giftType == GiftOpenPanel.GiftType.Gems ? amount : 0);
                special2.keys = (giftType == GiftOpenPanel.GiftType.Keys ? amount : 0);
                break;
            case SPECIAL_03:
                special3 = new Special();
                special3.gems = (giftType == GiftOpenPanel.GiftType.Gems ? amount : 0);
                special3.keys = (giftType == GiftOpenPanel.GiftType.Keys ? amount : 0);
                break;
            case SPECIAL_04:
                special4 = new Special();
                special4.gems = (giftType == GiftOpenPanel.GiftType.Gems ? amount : 0);
                special4.keys = (giftType == GiftOpenPanel.GiftType.Keys ? amount : 0);
                break;
        }
    }

  protected override void Initialize()
  {
    MKIAPManager.RegisterListener(this);
  }

  protected IEnumerator Start()
  {
    // One second, then a per-frame wait while MasterController is transitioning, before pending
    // purchases are processed.
    yield return new WaitForSeconds(1.0f);

    while (Singleton<MasterController>.Instance.IsTransitioning)
    {
      yield return 0;
    }

    MKIAPManager.ReadyAndProcessPendingPurchases();

    // The flag set by a VIP purchase persists across sessions, so the VIP panel reappears at each
    // start until the flag is set back to false.
    if (MKPlayerPrefs.GetBool("UnclaimedVIP", false))
    {
      Singleton<PanelManager>.Instance.GetPanel<EnterVIPanel>().ShowPanel(true);
    }
  }


  public void PurchaseItem(IAPItem item)
  {
    // The result arrives through the listener callbacks below.
    MKIAPManager.PurchaseItem(item.friendlyID);
  }

  void IPurchaseEventsListener.OnPurchasesInitialized()
  {
    // Runs once purchasing is ready. The player unlock flags are set even when no hub exists; the
    // hub is notified only when HubController.Instance is not null.
    if (MKIAPManager.HasPurchasedItem(MysteryStore))
    {
      PlayerController.Instance.GameUnlockFasionBoutique = true;
      if (Callarix.Hub.HubController.Instance != null)
      {
        Callarix.Hub.HubController.Instance.OnPurchaseSuccess(MysteryStore);
      }
    }

    if (MKIAPManager.HasPurchasedItem(PartyStore))
    {
      PlayerController.Instance.GameUnlockItemHunt = true;
      if (Callarix.Hub.HubController.Instance != null)
      {
        Callarix.Hub.HubController.Instance.OnPurchaseSuccess(PartyStore);
      }
    }
  }


  void IPurchaseEventsListener.OnPurchaseStart(string itemName)
  {
    // Modal wait dialog; OnPurchaseSuccess hides the DialogPanel before granting, and a failure
    // shows a new dialog.
    Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(
      I2.Loc.ScriptLocalization.General_PurchaseUpdater.ProcessingPurchase, I2.Loc.ScriptLocalization.General_PurchaseUpdater.PleaseWait,
      null, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center, false, false, true);
  }

  void IPurchaseEventsListener.OnRestoreStart()
  {
    Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(
      I2.Loc.ScriptLocalization.General_PurchaseUpdater.RestoringPurchases, I2.Loc.ScriptLocalization.General_PurchaseUpdater.PleaseWait,
      null, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center, false, false, true);
  }

  void IPurchaseEventsListener.OnPurchasesRestored(bool success, int restoreCount)
  {
    string message;
    // Message choice: success with at least one restored item, success with none, failure while
    // the network is reachable, and failure with no connection.
    if (success)
    {
      if (restoreCount > 0)
      {
        message = I2.Loc.ScriptLocalization.General_PurchaseUpdater.RestorePurchasesSuccess;
      }
      else
      {
        message = I2.Loc.ScriptLocalization.General_PurchaseUpdater.RestorePurchasesNone;
      }
    }
    else if (Application.internetReachability != NetworkReachability.NotReachable)
    {
      message = I2.Loc.ScriptLocalization.General_PurchaseUpdater.RestorePurchasesError;
    }
    else
    {
      message = I2.Loc.ScriptLocalization.StoreController_IAP.CheckConnection;
    }

    Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(
      I2.Loc.ScriptLocalization.World_SettingsPanel.RestorePurchases, message,
      null, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center, true, false, false);
  }

  void IPurchaseEventsListener.OnPurchaseSuccess(string itemName)
  {
    // Hides the processing dialog, then grants by product ID. IDs not listed fall through the
    // switch and grant nothing.
    Singleton<PanelManager>.Instance.HidePanel<DialogPanel>();
    switch (itemName)
    {
      case VIPPack:
        // Adds a code, then saves the unclaimed flag at once, so the VIP panel still reappears on
        // the next start if the app closes before the code is claimed.
        Singleton<MasterController>.Instance.UnlockManager.AddCode();
        MKPlayerPrefs.SetBool("UnclaimedVIP", true);
        MKPlayerPrefs.Save(true);
        Singleton<PanelManager>.Instance.GetPanel<EnterVIPanel>().ShowPanel(true);
        break;

      case GEM_PACK_ONE:
        Singleton<PlayerCurrency>.Instance.AddGems(110);
        break;

      case GEM_PACK_TWO:
        Singleton<PlayerCurrency>.Instance.AddGems(550);
        break;

      case GEM_PACK_THREE:
        Singleton<PlayerCurrency>.Instance.AddGems(1100);
        break;

      case GEM_PACK_MEGA:
        Singleton<PlayerCurrency>.Instance.AddGems(2200);
        // The mega gem pack also adds 30 keys.
        Singleton<PlayerCurrency>.Instance.AddKeys(30);
        break;

      case KEY_PACK_ONE:
        Singleton<PlayerCurrency>.Instance.AddKeys(10);
        break;

      case KEY_PACK_TWO:
        Singleton<PlayerCurrency>.Instance.AddKeys(30);
        break;

      case KEY_PACK_THREE:
        Singleton<PlayerCurrency>.Instance.AddKeys(50);
        break;

      case KEY_PACK_FOUR:
        Singleton<PlayerCurrency>.Instance.AddKeys(SHOPKIN_GEM_PRICE_COMMON);
        break;

      case KEY_PACK_MEGA:
        Singleton<PlayerCurrency>.Instance.AddKeys(SHOPKIN_GEM_PRICE_LIMITED_EDITION);
        Singleton<PlayerCurrency>.Instance.AddGems(300);
        break;

      case STARTER_PACK:
        Singleton<PlayerCurrency>.Instance.AddGems(300);
        Singleton<PlayerCurrency>.Instance.AddKeys(60);
        break;

            // Specials grant only nonzero amounts, using what the latest SetupSpecial call stored
            // for that ID, so SetupSpecial has to run for an ID before its purchase completes.
            case SPECIAL_01:
                if (special1.gems != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddGems(special1.gems);
                }
                if (special1.keys != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddKeys(special1.keys);
                }
                break;

            case SPECIAL_02:
                if (special2.gems != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddGems(special2.gems);
                }
                if (special2.keys != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddKeys(special2.keys);
                }
                break;

            case SPECIAL_03:
                if (special3.gems != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddGems(special3.gems);
                }
                if (special3.keys != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddKeys(special3.keys);
                }
                break;

            case SPECIAL_04:
                if (special4.gems != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddGems(special4.gems);
                }
                if (special4.keys != 0)
                {
                    Singleton<PlayerCurrency>.Instance.AddKeys(special4.keys);
                }
                break;
        }
  }

  void IPurchaseEventsListener.OnPurchaseFailure(string itemName, PurchaseFailureReason error)
  {
    string errorMessage;

    // Maps a failure reason to a message. default shares its label with three reasons, so any
    // reason not named here gets the generic error description; a user cancellation still shows a
    // dialog.
    switch (error)
    {
      case PurchaseFailureReason.PurchasingUnavailable:
        errorMessage = I2.Loc.ScriptLocalization.General_PurchaseUpdater.PurchasingUnavailable;
        break;

      default:
      case PurchaseFailureReason.ProductUnavailable:
      case PurchaseFailureReason.ExistingPurchasePending:
      case PurchaseFailureReason.DuplicateTransaction:
        errorMessage = I2.Loc.ScriptLocalization.General_PurchaseUpdater.PurchaseErrorDescription;
        break;

      case PurchaseFailureReason.UserCancelled:
        errorMessage = I2.Loc.ScriptLocalization.General_PurchaseUpdater.TransactionCancelled;
        break;

      case PurchaseFailureReason.PaymentDeclined:
        errorMessage = I2.Loc.ScriptLocalization.General_PurchaseUpdater.PaymentDeclined;
        break;
    }

    Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(
      I2.Loc.ScriptLocalization.General_PurchaseUpdater.PurchaseError, errorMessage,
      null, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center, true, false, false);
  }

    public void OnRestoreFailure(PurchaseFailureReason error)
    {
    }

}
