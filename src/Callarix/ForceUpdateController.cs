/*
 * After every scene load, asks a Parse cloud function whether this build's version and platform
 * must be updated, and if so blocks the game with a black panel and a modal dialog. The component
 * survives scene changes and starts a fresh check coroutine from each sceneLoaded event. The
 * dialog's button sends Android players straight to the store and iOS players through the parent
 * gate first. Either way the dialog returns a second later, so the game stays blocked.
 */
using System.Collections;

namespace Callarix
{
    using Parse;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class ForceUpdateController : MonoBehaviour
    {
        private void Start()
        {
            SceneManager.sceneLoaded += CheckUpdate;

            // Without this the object, and with it the sceneLoaded handler, would be destroyed on
            // the first scene change.
            DontDestroyOnLoad(this);
        }
        private void OnDestroy()
        {
            StopAllCoroutines();
        }
        private void OnDisable()
        {
            // Stops pending checks and delayed dialogs so none run on a disabled or destroyed
            // object.
            StopAllCoroutines();
        }

        private void CheckUpdate(Scene s, LoadSceneMode l){
            StartCoroutine(CheckIfNeedsUpdate());
        }

        IEnumerator CheckIfNeedsUpdate()
        {
            // Any platform other than Android, the editor included, reports "ios".
            string platform = "ios";
            if (Application.platform == RuntimePlatform.Android)
            {
                platform = "android";
            }

            var dict = new System.Collections.Generic.Dictionary<string, object>
            {
                {
                    "version", Callarix.Constants.General.CurrentGameVersion
                },
                {
                    "platform", platform
                }
            };

            Debug.Log("Checking for force update");

            var task = ParseCloud.CallFunctionAsync<ForceUpdateController>("checkForceUpdate", dict);
            while (!task.IsCompleted)
            {
                yield return null;
            }

            // Only a call that finished without fault or cancellation shows the prompt; a faulted
            // or cancelled call leaves the game playable.
            if (!task.IsCanceled && !task.IsFaulted)
            {
                ShowUpdateRequest(true);
            }
        }

        void ShowUpdateRequest(bool reloadAll)
        {
            StartCoroutine(ShowRequest(reloadAll));
        }

        IEnumerator ShowRequest(bool reloadAll)
        {
            yield return new WaitForSeconds(1f);

            //hide the hand if present
            var hand = FindObjectOfType<TutorialHandHub>();
            if(hand != null)
            {
                hand.InstantHide();
            }

            // Only the prompt from a cloud check passes true; re-shows after a button press pass
            // false, so panels are reloaded and tutorial coroutines stopped once per check.
            if (reloadAll)
            {
                Singleton<PanelManager>.Instance.ReloadAllPanels();

                Singleton<TutorialManager>.Instance.StopAllCoroutines();
            }

            Singleton<PanelManager>.Instance.ShowPanel<BlackBackgroundPanel>();
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().
                ShowDialog(I2.Loc.ScriptLocalization.ForceUpdatePanel.Header,
                I2.Loc.ScriptLocalization.ForceUpdatePanel.Body,
                OnPressed, null, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center);
        }

        public void OnPressed() {

            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=YOUR_ANDROID_PACKAGE_ID");
                ShowUpdateRequest(false);
            }
            else
            {
                Singleton<PanelManager>.Instance.GetPanel<ParentGatePanel>().
                    ConfigureParentalAdviceScreen(string.Empty,string.Empty,OnIOSSuccess);
            }
        }
        //CALLED WHEN THE PARENT GATE SUCCEEDS
        public void OnIOSSuccess()
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/callarix-world/idYOUR_APPLE_APP_ID");
            ShowUpdateRequest(false);
        }
    }
}
