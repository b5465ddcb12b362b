/*
 * Collects a child address and a parent address and passes them to EmailController. The child
 * address is also written straight into the key the controller reads for its cached child address.
 */
using TorvaRa;
using UnityEngine;

public class EnterEmailPanel : Panel 
{
    [SerializeField]
    private TMPro.TMP_InputField emailTmp;

    [SerializeField]
    private TMPro.TMP_InputField parentEmailTmp;

    protected override void OnShow ()
    {
        base.OnShow ();
        // Both fields are emptied each time the panel opens, so an earlier entry never carries
        // over.
        emailTmp.text = string.Empty;
        parentEmailTmp.text = string.Empty;
    }

    public void NameEntered ()
    {
        string email = emailTmp.text;
        string parentEmail = parentEmailTmp.text;
        // Saved on the controller's cached child address key.
        MKPlayerPrefs.SetString("CachedChildEmail", email);
        MKPlayerPrefs.Save(true);

        // The parent address becomes RegisterEmail's email and the child address its childEmail,
        // so the status check runs on the child address while codes go to the parent address.
        Singleton<EmailController>.Instance.RegisterEmail (parentEmail, email);
    }
}
