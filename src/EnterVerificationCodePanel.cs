/*
 * Screen for entering the code. Its button handlers submit the typed code, ask for a resend, or
 * abandon the flow through EmailController.Reset, and the screen shows the controller's cached
 * address when it opens.
 */
using TorvaRa;
using TMPro;
using UnityEngine;

public class EnterVerificationCodePanel : Panel
{
    [SerializeField]
    private TMP_InputField verificationField;

    [SerializeField]
    private TextMeshProUGUI email_text;

    public void VerificationCodeEntered ()
    {
        Singleton<EmailController>.Instance.VerifyEmail (verificationField.text);
    }

    public void ResendVerificationEmail ()
    {
        Singleton<EmailController>.Instance.SendVerificationEmail ();
    }

    public void ResetProcess ()
    {
        // The panel closes itself before Reset, whose forced Initialize shows the entry panel
        // again.
        Close ();
        Singleton<EmailController>.Instance.Reset ();
    }

    public void VerificationFailed ()
    {
        verificationField.text = string.Empty;
    }

    protected override void OnShow ()
    {
        base.OnShow ();
        verificationField.text = string.Empty;
        // CachedEmail holds the parent address that the code was sent to.
        email_text.text = Singleton<EmailController>.Instance.CachedEmail;
    }

    public void VerificationSucceeded ()
    {
        
    }
}
