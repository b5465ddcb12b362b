/*
 * Runs a player's e-mail registration and verification flow as Unity coroutines, and keeps each
 * step's state in MKPlayerPrefs so the flow can pick up again in a later session. The public entry
 * points start coroutines that call the Server* helpers. Each helper fills the body of the shared
 * _mkNetMessage and waits on Post. Post writes the server's reply into the shared result field,
 * which most callers read right after the yield and then set back to -1. The flow moves through
 * PanelManager panels and modal dialogs and ends in RewardPlayer, which grants currency and clears
 * the stored state.
 */
using System.Collections;
using Callarix.Constants;
using MKShared.Core;
using TorvaRa;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class EmailController : Singleton<EmailController>
{
    private const string BaseUrl = "https://email-service.example/users";

    /// <summary>
    /// Persisted flag. InitializeEnumerator clears it when no cached address exists. The first
    /// automatic send and OnDialogClosedRegistration set it.
    /// </summary>
    public bool IsEmailRegistered
    {
        get { return MKPlayerPrefs.GetBool ("EnteredEmail", false); }
        set { MKPlayerPrefs.SetBool ("EnteredEmail", value); }
    }

    /// <summary>
    /// Persisted flag. It is set right after a correct code and cleared when unregistered, on
    /// Reset, and by RewardPlayer.
    /// </summary>
    public bool IsEmailVerified
    {
        get { return MKPlayerPrefs.GetBool ("Email_Verified", false); }
        set { MKPlayerPrefs.SetBool ("Email_Verified", value); }
    }

    public string CachedEmail
    {
        get { return MKPlayerPrefs.GetString ("CachedEmail", string.Empty); }
        private set { MKPlayerPrefs.SetString ("CachedEmail", value); }
    }

    public string CachedChildEmail
    {
        get { return MKPlayerPrefs.GetString ("CachedChildEmail", string.Empty); }
        private set { MKPlayerPrefs.SetString ("CachedChildEmail", value); }
    }

    /// <summary>
    /// Counts failed automatic sends. InitializeEnumerator retries only while this is below 3, and
    /// zeroes it when it falls back to asking for an address.
    /// </summary>
    private int SendAttempts
    {
        get { return MKPlayerPrefs.GetInt ("VerificationSendAttempts", 0); }
        set { MKPlayerPrefs.SetInt ("VerificationSendAttempts", value); }
    }

    /// <summary>
    /// Counts how often InitializeEnumerator has shown the entry panel. From 2 on, a call to
    /// Initialize that is not forced stops without asking.
    /// </summary>
    private int AskAttempts
    {
        get { return MKPlayerPrefs.GetInt ("askAttempts", 0); }
        set { MKPlayerPrefs.SetInt ("askAttempts", value); }
    }

    /// <summary>
    /// True once a code has gone to CachedEmail. It decides whether the code panel can reopen
    /// without sending again.
    /// </summary>
    private bool EmailSent
    {
        get { return MKPlayerPrefs.GetBool ("VerificationSent", false); }
        set { MKPlayerPrefs.SetBool ("VerificationSent", value); }
    }

    /// <summary>
    /// Set only in RewardPlayer, so it outlives the per-address flags that RewardPlayer clears.
    /// </summary>
    public bool OneOrMoreEmailsRegistered
    {
        get { return MKPlayerPrefs.GetBool("EmailsRegistered", false); }
        set { MKPlayerPrefs.SetBool("EmailsRegistered", value); }
    }

    /// <summary>
    /// One request envelope reused by every Server* helper. Each helper replaces its body before
    /// posting.
    /// </summary>
    private MKNetMessage _mkNetMessage = new MKNetMessage ();

    public void Initialize (bool force = false)
    {
        StartCoroutine (InitializeEnumerator (force));
    }

    private IEnumerator InitializeEnumerator (bool force)
    {
        // Repairs inconsistent stored state first: a registered flag with no address, then a
        // verified flag with no registration, are cleared so the checks below see a coherent
        // state.
        if (IsEmailRegistered && CachedEmail == string.Empty)
        {
            IsEmailRegistered = false;
        }
        if (IsEmailVerified && !IsEmailRegistered)
        {
            IsEmailVerified = false;
        }
        if (!IsEmailRegistered && !EmailSent)
        {
            // With an address on file and fewer than 3 failed sends, a code is sent automatically,
            // and success marks the address both sent and registered.
            if (CachedEmail != string.Empty && SendAttempts < 3)
            {
                yield return StartCoroutine (ServerSendVerificationEmail (CachedEmail));
                bool sent = result == 1;
                result = -1;
                if (!sent)
                {
                    MKLog.Log ("Failed to send verification email.");
                    SendAttempts++;
                }
                else
                {
                    EmailSent = true;
                    IsEmailRegistered = true;
                }
            }
            else
            {
                // Otherwise the player is asked for an address. For example, AskAttempts at 2 with
                // force false ends the coroutine here.
                if (AskAttempts >= 2 && !force)
                {
                    yield break;
                }
                SendAttempts = 0;
                CachedEmail = string.Empty;
                PanelManager.Instance.ShowPanel<EnterEmailPanel> ();
                AskAttempts++;
            }
        }
        if (IsEmailRegistered && !IsEmailVerified)
        {
            // When a code was already sent, the entry panel is opened only if it is not already
            // the active panel, and the code panel is then shown on top of it.
            if (EmailSent)
            {
                if (PanelManager.Instance.GetActivePanel().GetType () != typeof (EnterEmailPanel))
                {
                    PanelManager.Instance.ShowPanel<EnterEmailPanel> ();
                }
                PanelManager.Instance.ShowPanel<EnterVerificationCodePanel> ();
            }
            else if (force)
            {
                // On a forced run with no code sent yet, one is sent, and the code panel opens
                // only if the send succeeds.
                yield return StartCoroutine (SendVerificationEmailEnumerator ());
                if (result == 1)
                {
                    if (PanelManager.Instance.GetActivePanel().GetType () != typeof (EnterEmailPanel))
                    {
                        PanelManager.Instance.ShowPanel<EnterEmailPanel> ();
                    }
                    PanelManager.Instance.ShowPanel<EnterVerificationCodePanel> ();
                    result = -1;
                }
                else
                {
                    result = -1;
                    yield break;
                }
            }
        }
        // A forced run on a fully verified state starts over through Reset. Reset clears the
        // registered flag, so its nested Initialize(true) does not reach this branch again.
        if (IsEmailRegistered && IsEmailVerified && force)
        {
            Reset ();
        }
    }

    public void SendVerificationEmail ()
    {
        StartCoroutine (SendVerificationEmailEnumerator ());
    }

    /// <summary>
    /// Sends a code to CachedEmail and reports through result: 1 on success; 0 on failure, after an
    /// error dialog and after clearing SendAttempts and EmailSent.
    /// </summary>
    private IEnumerator SendVerificationEmailEnumerator ()
    {
        yield return StartCoroutine (ServerSendVerificationEmail (CachedEmail));
        bool sent = result == 1;
        result = -1;
        if (!sent)
        {
            MKLog.Log ("Failed to send verification email.");
            PanelManager.Instance.GetPanel<DialogPanel> ().ShowDialog (string.Empty, I2.Loc.ScriptLocalization.Newsletter.ErrorSend, null, null, Panel.PanelShowType.Modal);
            SendAttempts = 0;
            EmailSent = false;
            result = 0;
            yield break;
        }
        EmailSent = true;
        MKLog.Log ("Sent Verification Email");
        result = 1;
    }

    public void RegisterEmail (string email, string childEmail)
    {
        StartCoroutine (RegisterEmailEnumerator (email, childEmail));
    }

    /// <summary>
    /// First queries the server about childEmail. A reply of 0 registers email. A reply of 1 means
    /// the address is already verified, so the stored state is cleared. Any other reply matches
    /// neither case, and the coroutine ends with only the loading popup hidden.
    /// </summary>
    private IEnumerator RegisterEmailEnumerator (string email, string childEmail)
    {
        PanelManager.Instance.GetPanel<LoadingPopupPanel> ().Show ("Please wait...");

        yield return StartCoroutine (ServerMailchimpRegistrationStatus(childEmail));

        int response = result;

        result = -1;

        PanelManager.Instance.HidePanel<LoadingPopupPanel> ();

        Debug.Log("Server Response: " + response);

        switch(response)
        {
            case 0:
                // Reply from the registration: 0 shows a failure dialog; 1 caches both addresses
                // and sends a code once the success dialog closes; any other value is treated as
                // already registered.
                yield return StartCoroutine (ServerRegisterEmail (email));

                if (result == 0)
                {
                    PanelManager.Instance.GetPanel<DialogPanel> ().ShowDialog (string.Empty, I2.Loc.ScriptLocalization.StoreController_IAP.RestoreFailure, new System.Action (() =>
                    {
                        PanelManager.Instance.GetPanel<EnterEmailPanel> ().Close ();

                    }), null, Panel.PanelShowType.Modal);
                }
                else if (result == 1)
                {
                    CachedChildEmail = childEmail;
                    CachedEmail = email;

                    PanelManager.Instance.GetPanel<DialogPanel> ().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Newsletter.SuccessRegister, OnDialogClosedRegistration, null, Panel.PanelShowType.Modal);
                }
                else
                {
                    CachedChildEmail = childEmail;
                    CachedEmail = email;

                    Debug.Log("User email already registered.");
                     
                    // When the address is already registered, a code that was already sent is
                    // reused; otherwise sending starts at once.
                    if(EmailSent)
                    {
                        PanelManager.Instance.ShowPanel<EnterVerificationCodePanel>();
                    }
                    else
                    {
                        OnDialogClosedRegistration();
                    }
                }
                    
                yield break;
            case 1:

                MKLog.Log ("E-Mail already registered and verified. Extiting...");
                    
                PanelManager.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Newsletter.ErrorVerified, new System.Action (() =>
                {
                    PanelManager.Instance.GetPanel<EnterEmailPanel> ().Close ();
                    
                }), null, Panel.PanelShowType.Modal);

                // Clears the per-address state so that the next Initialize asks for a new address.
                IsEmailRegistered = false;
                IsEmailVerified = false;
                EmailSent = false;      
                CachedEmail = string.Empty;
                
                IsEmailRegistered = false;
                break; 
        }
    }

    /// <summary>
    /// Used both as the close callback of the success dialog and directly from the
    /// already-registered path. It marks the address registered before the send starts.
    /// </summary>
    public void OnDialogClosedRegistration ()
    {
        IsEmailRegistered = true;
        MKLog.Log ("Succesfully registered player e-mail");
        StartCoroutine (OnDialogClosedRegistrationEnumerator());
    }

    private IEnumerator OnDialogClosedRegistrationEnumerator ()
    {
        PanelManager.Instance.GetPanel<LoadingPopupPanel> ().Show(I2.Loc.ScriptLocalization.Newsletter.Loading);
        // Waits for the send enumerator to finish, so result holds its outcome on the next line.
        yield return SendVerificationEmailEnumerator ();
        int response = result;
        result = -1;
        if (response == 1)
        {
            PanelManager.Instance.HidePanel<LoadingPopupPanel> ();
            PanelManager.Instance.ShowPanel<EnterVerificationCodePanel> ();
            EmailSent = true;
        }
        else
        {
            PanelManager.Instance.HidePanel<LoadingPopupPanel> ();
        }
    }

    /// <summary>
    /// Ignored unless an address is registered, since the code is checked against CachedEmail.
    /// </summary>
    public void VerifyEmail (string verificationCode)
    {
        if (IsEmailRegistered == false)
        {
            return;
        }
        StartCoroutine (VerifyEmailEnumerator (verificationCode));
    }

    /// <summary>
    /// Outcome slot shared by all requests. Post writes the parsed reply, and -1 marks that no
    /// reply is waiting to be read.
    /// </summary>
    private int result = -1;

    private IEnumerator VerifyEmailEnumerator (string verificationCode)
    {
        PanelManager.Instance.GetPanel<LoadingPopupPanel> ().Show (I2.Loc.ScriptLocalization.Newsletter.Loading);
        yield return StartCoroutine (ServerValidateEmail (CachedEmail, verificationCode));
        bool return_value = result == 1;
        result = -1;
        PanelManager.Instance.HidePanel<LoadingPopupPanel> ();

        if (return_value == false)
        {
            MKLog.Log ("Incorrect verification code entered.");
            PanelManager.Instance.GetPanel<DialogPanel> ().ShowDialog (string.Empty, I2.Loc.ScriptLocalization.Newsletter.ErrorCode, null, null, Panel.PanelShowType.Modal);
        }
        else
        {
            // After a correct code, the child address is subscribed. The reply from that call is
            // not read.
            yield return StartCoroutine(ServerSubscribeUser(CachedChildEmail));
            // The reward is granted only from the dialog's close callback, while the verified flag
            // below is set right away.
            PanelManager.Instance.GetPanel<DialogPanel> ().ShowDialog (string.Empty, I2.Loc.ScriptLocalization.Newsletter.SuccessVerify, new System.Action(() =>
            {
                PanelManager.Instance.GetPanel<EnterEmailPanel> ().Close ();
                PanelManager.Instance.GetPanel<EnterVerificationCodePanel> ().Close ();
                RewardPlayer ();
            }), null, Panel.PanelShowType.Modal);
            MKLog.Log ("Verified email.");
            IsEmailVerified = true;
        }
    }

    private void RewardPlayer ()
    {
        // Grants 110 gems and 10 keys, and hands the same amounts to the gift panel together with
        // an unlock callback.
        Singleton<PlayerCurrency>.Instance.AddGems (110);
        Singleton<PlayerCurrency>.Instance.AddKeys (10);

        PanelManager.Instance.GetPanel<GiftOpenPanel> ().ShowGift (new System.Action(() =>
        {
            PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Newsletter, null, 1);
        }), GiftOpenPanel.GiftType.GemAndKeys, 10, 110);

        // Clears every per-address value so that another address can go through the flow later.
        IsEmailRegistered = false;
        IsEmailVerified = false;
        EmailSent = false;
        CachedChildEmail = string.Empty;
        CachedEmail = string.Empty;
        OneOrMoreEmailsRegistered = true;
    }

    /// <summary>
    /// Each Server* helper differs only in the request action and fields, and its outcome arrives
    /// through result via Post.
    /// </summary>
    private IEnumerator ServerRegisterEmail (string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.RegisterNewUser,
            Email = email
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerValidateEmail (string email, string code)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.ValidateEmail,
            Email = email,
            Code = code            
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerSendVerificationEmail (string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.SendVerificationEmail,
            Email = email            
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerSubscribeUser(string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.SubscribeUser,
            Email = email            
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerValidationStatus(string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.ValidationStatus,
            Email = email            
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerMailchimpRegistrationStatus(string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.MailChimpRegistrationCheck,
            Email = email            
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator ServerRegistrationStatus(string email)
    {
        _mkNetMessage.body = new MKShared.EmailRegistration.MKRequestEmailRegistration
        {
            Action = MKShared.RequestAction.RegistrationStatus,
            Email = email       
        };

        yield return StartCoroutine(Post(_mkNetMessage));
    }

    private IEnumerator Post(MKNetMessage message)
    {
        // Serialize request body here
        var bodyRaw = System.Text.Encoding.UTF8.GetBytes (Newtonsoft.Json.JsonConvert.SerializeObject (message, new Newtonsoft.Json.JsonSerializerSettings
                {
                    TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All

                }));

        var request = new UnityWebRequest (BaseUrl, "POST")
        {
            uploadHandler = new UploadHandlerRaw (bodyRaw),
            downloadHandler = new DownloadHandlerBuffer ()
        };

        request.SetRequestHeader ("Content-Type", "application/json");
        request.uploadHandler.contentType = "application/json";

        yield return request.Send ();

        string response = request.downloadHandler.text;
        // The text is read before Dispose, which releases the request and its handlers.
        request.Dispose ();
        // The reply is parsed as an integer first, then as a boolean, where true becomes 1 and
        // anything else 0. For example, "2" gives 2, "true" gives 1 and "error" gives 0.
        if (!int.TryParse (response, out result))
        {
            bool c;
            bool.TryParse (response, out c);
            result = c ? 1 : 0;
        }
    }

    // Hard Reset
    public void Reset ()
    {
        // Clears the flags but keeps CachedChildEmail and both attempt counters. Initialize(true)
        // then bypasses the AskAttempts limit and shows the entry panel.
        IsEmailRegistered = false;
        IsEmailVerified = false;
        EmailSent = false;
        CachedEmail = string.Empty;
        Initialize (true);
    }

    /// <summary>
    /// Nested helper whose Post sends a message the same way but only logs the reply text instead
    /// of storing it in a result.
    /// </summary>
    public class ServiceConsumer
    {
        private const string BaseUrl = "http://email-service.example/users";

        private MKNetMessage _mkNetMessage;

        public ServiceConsumer()
        {
        }

        private IEnumerator Post(MKNetMessage message)
        {
            // Serialize request body here
            var bodyRaw = System.Text.Encoding.UTF8.GetBytes (Newtonsoft.Json.JsonConvert.SerializeObject (message, new Newtonsoft.Json.JsonSerializerSettings
                    {
                        TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All

                    }));

            var request = new UnityWebRequest (BaseUrl, "POST")
            {
                uploadHandler = new UploadHandlerRaw (bodyRaw),
                downloadHandler = new DownloadHandlerBuffer ()
            };

            request.SetRequestHeader ("Content-Type", "application/json");
            request.uploadHandler.contentType = "application/json";

            yield return request.Send ();

            string response = request.downloadHandler.text;

            Debug.Log ("******************" + request.downloadHandler.text);
            request.Dispose ();
        }
    }
}
