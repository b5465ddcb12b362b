// The newsletter sign-up from the settings panel's register button: the child's and the parent's
// address go to the stand-in e-mail service, the code it would have mailed is typed in, and the
// reward (110 gems, 10 keys) is given when the success dialog is closed; a wrong code is refused.
// SettingsPanel closes at once while the first-time tutorial runs, so these start from a returning
// player's save (as SettingsTests does).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NewsletterTests
    {
        static void ReturningPlayer()
        {
            string dataPath = TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}");
            TestSetup.LaunchToMap(dataPath);
        }

        static void Tap(string name)
        {
            TestSetup.Tap(Host.Commands.Find(name));
            StandIn.Player.Frames(10);
        }

        static void Type(string name, string text) => Host.Commands.Find(name).GetComponent<TMPro.TMP_InputField>().text = text;

        // The service answers on another thread: frames run until the dialog shows its reply.
        static void WaitForDialog()
        {
            DialogPanel dialog = PanelManager.Instance.GetPanel<DialogPanel>();
            for (int i = 0; i < 400 && !dialog.isActiveAndEnabled; i++)
            {
                Thread.Sleep(5);
                StandIn.Player.Frames(5);
            }
            Assert.True(dialog.isActiveAndEnabled);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        // The address panel filled in and sent; the success dialog closed, which mails the code.
        static void SignUp(string child, string parent)
        {
            Tap("SettingsButton");
            Tap("RegisterButton");
            Type("emailTmp", child);
            Type("parentEmailTmp", parent);
            Tap("EmailSubmitButton");
            WaitForDialog();
            Assert.Equal("Thanks for signing up! We have sent a code to the parent's e-mail.", Text("panelBodyTMP"));
            Tap("DialogTickButton");
            for (int i = 0; i < 400 && !PanelManager.Instance.GetPanel<EnterVerificationCodePanel>().isActiveAndEnabled; i++)
            {
                Thread.Sleep(5);
                StandIn.Player.Frames(5);
            }
            Assert.Equal(parent, Text("email_text"));
        }

        [Fact]
        public void NewsletterSignUp()
        {
            ReturningPlayer();
            SignUp("kid@example.com", "parent@example.com");
            Type("verificationField", StandIn.NewsletterServer.LastCode("parent@example.com"));
            Tap("CodeSubmitButton");
            WaitForDialog();
            Assert.Equal("Your e-mail is verified. Here is your reward!", Text("panelBodyTMP"));
            Tap("DialogTickButton");
            // The gift opened and claimed; its close draws the figure.
            Tap("GiftOpenTapButton");
            GiftOpenPanel gift = PanelManager.Instance.GetPanel<GiftOpenPanel>();
            for (int i = 0; i < 400 && gift.isActiveAndEnabled; i++)
            {
                Thread.Sleep(5);
                StandIn.Pointer.Click(Host.Commands.Find("GiftOpenTapButton"));
                StandIn.Player.Frames(5);
            }

            Assert.Equal(1, MasterController.Instance.ShopkinManager.GetShopkinUnlockCount());
            Assert.Equal(110, Singleton<PlayerCurrency>.Instance.Gems.Value);
            Assert.Equal(10, Singleton<PlayerCurrency>.Instance.Keys.Value);
            Assert.True(StandIn.NewsletterServer.IsSubscribed("kid@example.com"));
            Assert.True(EmailController.Instance.OneOrMoreEmailsRegistered);
        }

        [Fact]
        public void WrongCodeIsRefused()
        {
            ReturningPlayer();
            SignUp("kid2@example.com", "parent2@example.com");
            Type("verificationField", "000000");
            Tap("CodeSubmitButton");
            WaitForDialog();
            Assert.Equal("That code is not right. Please try again.", Text("panelBodyTMP"));
            Assert.Equal(0, Singleton<PlayerCurrency>.Instance.Gems.Value);
            Assert.False(StandIn.NewsletterServer.IsSubscribed("kid2@example.com"));
            // The dialog's tick closes it over the code panel, which is there again.
            Tap("DialogTickButton");
            Assert.False(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            Assert.True(PanelManager.Instance.GetPanel<EnterVerificationCodePanel>().isActiveAndEnabled);
        }
    }
}
