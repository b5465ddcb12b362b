/*
 * Confirms and performs a gem purchase of a blind box. A click builds a localized confirmation
 * body from the box type's description and the serialized cost, then opens a dialog. Only the
 * dialog's confirm callback, PurchaseComplete, checks the gem balance, spends the gems and asks
 * the blind box open panel to unlock figures. With too few gems it opens the gem sub-panel of the
 * IAP panel instead. The box type picks both the description term and the unlock call.
 */
using I2.Loc;
using UnityEngine;

public class BlindBoxButton : BetterButton
{
    private enum BlindBoxType
    {
        TenCallarix,
        TwoCallarix,
        RareCallarix,
        LimitedCallarix
    }

    /// <summary>
    /// Price in gems. It is shown in the dialog and compared with the balance only at confirm time.
    /// </summary>
    [SerializeField] private int cost;
    [SerializeField] private BlindBoxType boxType = BlindBoxType.TenCallarix;

    public override void OnClick()
    {
        string msg = string.Empty;
        PlayClick();
        if (boxType == BlindBoxType.TenCallarix)
        {
            msg = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody, ScriptLocalization.IAPPanel._10CallarixDescription, cost);
        }
        else if (boxType == BlindBoxType.RareCallarix)
        {
            msg = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody, ScriptLocalization.IAPPanel.UltraDescription, cost);
        }
        else if (boxType == BlindBoxType.LimitedCallarix)
        {
            msg = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody, ScriptLocalization.IAPPanel.LimitedEditionDescription, cost);
        }
        else if (boxType == BlindBoxType.TwoCallarix)
        {
            msg = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody, ScriptLocalization.IAPPanel._2CallarixDescription, cost);
        }

        // Nothing is bought here. PurchaseComplete runs only when the dialog invokes it, so the
        // balance is read at confirmation, not at click.
        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(ScriptLocalization.General_Cafe.PurchaseWithGemsTitle, msg, PurchaseComplete);
    }

    private void PurchaseComplete()
    {
        // For example, a cost of 50 with 40 gems goes to PurchaseFailed and spends nothing.
        if (Singleton<PlayerCurrency>.Instance.Gems < cost)
        {
            PurchaseFailed();
        }
        else
        {
            // The base click handler fires only on a successful purchase, before the gems are
            // spent.
            if(OnClickHandler != null)
                OnClickHandler.Invoke();

            // The enum name, e.g. "TenCallarix", is recorded as the spend reason.
            Singleton<PlayerCurrency>.Instance.SpendGems(new GemsSpentData(cost, boxType.ToString()));

            switch (boxType)
            {
                case BlindBoxType.TwoCallarix:
                    Purchase2Callarix();
                    break;
                case BlindBoxType.TenCallarix:
                    Purchase10Callarix();
                    break;
                case BlindBoxType.RareCallarix:
                    PurchaseUltraRareCallarix();
                    break;
                case BlindBoxType.LimitedCallarix:
                    PurchaseLimitedCallarix();
                    break;
            }
        }
    }

    private void PurchaseFailed()
    {
        Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
    }

    private void Purchase10Callarix()
    {
        // The counted kinds pass a figure count of 10 or 2, while the rare and limited kinds pass
        // a StoreUnlockType instead.
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, 10);
    }

    private void Purchase2Callarix()
    {
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, 2);
    }

    private void PurchaseUltraRareCallarix()
    {
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPUltraRare);
    }

    private void PurchaseLimitedCallarix()
    {
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, BlindBoxOpenPanel.StoreUnlockType.IAPLimitedEdition);
    }
}
