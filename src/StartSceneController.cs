/*
 * Boots the app: it refreshes the splash image and additively loads the master scene. On later
 * launches it then goes straight to the hub; on the first launch it shows the app-information
 * panel and enters the hub once that panel hides. It also holds a storage-permission flow that
 * keeps its completion callback in onComplete for the dialog callbacks to call.
 */
using TorvaRa;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartSceneController : MonoBehaviour
{
    private Action onComplete;
    [SerializeField]
    private SplashLoadingPanel splashScreenPanel;
    [SerializeField]
    private AppInformationPanel infoPanel;
    [SerializeField]
    private ParentGatePanel parentGate;
    void Start()
    {
        splashScreenPanel.UpdateSplashScreen();
        LoadMasterScene();
    }
    void LoadMasterScene()
    {
        StartCoroutine(LoadSceneIE());
    }
    void PostInit()
    {   
        Singleton<MasterController>.Instance.ReturnToHub();
        Singleton<PanelManager>.Instance.ReloadAllPanels();
    }
    IEnumerator LoadSceneIE()
    {
        // Loaded additively so the splash and this controller stay alive while the master scene's
        // singletons start up.
        AsyncOperation masterScene = SceneManager.LoadSceneAsync("MasterScene", LoadSceneMode.Additive);

        yield return masterScene;
        // On first launch there is no TOS flag, so the info panel opens with this parent gate and
        // PostInit is chained to its hide. The flag is set right away, so later launches go
        // straight to PostInit.
        if (MKPlayerPrefs.GetBool("TOS"))
        {
            PostInit();
        }
        else
        {
            infoPanel.panel = parentGate;
            infoPanel.gameObject.SetActive(true);
            infoPanel.InteractedAction += PostInit;
            MKPlayerPrefs.SetBool("TOS", true);
        }
    }

    void TryRequestPermission()
    {
        PermissionManager.TryRequestPermission("WRITE_EXTERNAL_STORAGE", onComplete, ShowPermissionRequestAgain);
    }

    void ShowPermissionRequestAgain()
    {
        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(GetWriteExternalTitleTerm(), GetWriteExternalDescriptionTerm(), onComplete, onComplete);
    }

    string GetWriteExternalTitleTerm()
    {
        return string.Empty;
    }

    string GetWriteExternalDescriptionTerm()
    {
        return "To save your Stationery Shop pictures or add backgrounds using your device photos, allow Callarix World Storage permissions on your device";
    }

    void RunPermissionsCheck(Action onComplete)
    {
        this.onComplete = onComplete;
        // The dialog appears only if the permission is neither held nor already requested;
        // otherwise completion runs at once. Both dialog paths, including the repeat dialog's two
        // buttons, end in onComplete.
        if (!PermissionManager.HasPermission("WRITE_EXTERNAL_STORAGE") && !PermissionManager.HasRequestedPermission("WRITE_EXTERNAL_STORAGE"))
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(GetWriteExternalTitleTerm(), GetWriteExternalDescriptionTerm(), TryRequestPermission, ShowPermissionRequestAgain);
        }
        else
        {
            this.onComplete();
        }
    }
}
