/*
 * Ad-offer panel base. Show stores a confirm callback and a close callback before showing, and
 * showing reports an analytics event. TickPressed routes the confirm through the parent gate
 * panel, and Close hands the close callback to the base close.
 */
using System;
using UnityEngine;

public abstract class AdOfferPanel : Panel {
    private Action tickAction;
    private Action closeAction;

    public void Show(Action tickAction, Action closeAction)
    {
        this.tickAction = tickAction;
        this.closeAction = closeAction;
        Show();
    }

    protected override void OnShow()
    {
        base.OnShow();
        TorvaRa.MKAnalytics.AdOffer(AnalyticsParameter, string.Empty, null);
    }

    public void TickPressed()
    {
        PanelManager.Instance.GetPanel<ParentGatePanel>().ConfigureParentalAdviceScreen(string.Empty, string.Empty, tickAction, true);
    }

    public override void Close()
    {
        hideAction = closeAction;
        base.Close();
    }

    public void CloseForAdShow()
    {
        // Clearing the callback first means this close hands nothing on.
        closeAction = null;
        Close();
    }

    protected abstract string AnalyticsParameter { get; }
}
