/*
 * Offers privacy-policy and terms links, and each page opens only through the parent-gate screen's
 * callback. Hiding the panel fires InteractedAction so the caller can continue.
 */
using TorvaRa;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class AppInformationPanel : Panel
{
    const string privacyPolicyURL = "https://www.toycompany.example/privacy-policy";
    const string termsOfUseURL = "http://www.toycompany.example/about/terms-of-use";
    public Action InteractedAction;
    public ParentGatePanel panel;

    public void PrivacyPolicy()
    {
        // Falls back to the panel manager's gate when none was assigned; the startup controller
        // assigns one.
        if (panel == null)
        {
            panel = Singleton<PanelManager>.Instance.GetPanel<ParentGatePanel>();
        }

        panel.ConfigureParentalAdviceScreen("Privacy Policy", string.Empty, () => { Application.OpenURL(privacyPolicyURL); }, true);
    }
    public void TermsOfService()
    {
        if (panel == null)
        {
            panel = Singleton<PanelManager>.Instance.GetPanel<ParentGatePanel>();
        }

        panel.ConfigureParentalAdviceScreen("Terms of Use", string.Empty, () => { Application.OpenURL(termsOfUseURL); }, true);
    }
    protected override void OnHide()
    {
        base.OnHide();
        // Runs on every hide, since the action is never cleared here.
        if (InteractedAction != null)
        {
            InteractedAction();
        }
    }
}
