// The newsletter sign-up: the stand-in e-mail service that EmailController posts to (its placeholder
// host is never called), the settings panel's register button, and the buttons of the address and
// code panels, as wired in the editor.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterNewsletter()
        {
            // EmailController's BaseUrl now answers from the stand-in service on 127.0.0.1.
            StandIn.NewsletterServer.Start("https://email-service.example/users");

            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    NewsletterButtons();
            };
        }

        static void NewsletterButtons()
        {
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform settings = canvas?.transform.Find("SettingsPanel");
            Transform email = canvas?.transform.Find("EnterEmailPanel");
            Transform code = canvas?.transform.Find("EnterVerificationCodePanel");
            if (settings == null || email == null || code == null || email.Find("EmailSubmitButton") != null)
                return;

            Button(settings.gameObject, "RegisterButton", "OnClickRegister");
            Button(email.gameObject, "EmailSubmitButton", "NameEntered");
            Button(email.gameObject, "EmailCloseButton", "Close");
            Button(code.gameObject, "CodeSubmitButton", "VerificationCodeEntered");
            Button(code.gameObject, "CodeResendButton", "ResendVerificationEmail");
            Button(code.gameObject, "CodeResetButton", "ResetProcess");
        }
    }
}
