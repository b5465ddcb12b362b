/*
 * Settings screen: on Awake it disables every register button if an email is already registered,
 * and on show it closes itself until the tutorial is complete. Its buttons open the VIP, app
 * information and help flows, restore purchases and start email registration.
 */
using UnityEngine;


public class SettingsPanel : Panel
{
    #region Inspector

    [SerializeField]
    private GameObject androidLayout;

    [SerializeField]
    private GameObject iOSLayout;

    [SerializeField]
    private BetterButton[] registerButtons;

    #endregion

    #region Statics

    private const string contactURL_ENG = "http://www.toymaker.example/about/contact";
    private const string contactURL_JPN = "http://japan-partner.example/contact/";

    #endregion

    #region Protected Methods

    #region Unity

    private void Awake()
    {
        // Checked once per instance, so a registration made while the panel exists leaves the
        // buttons enabled until it is created again.
        if (EmailController.Instance.OneOrMoreEmailsRegistered == true)
        {
            foreach (BetterButton button in registerButtons)
            {
                Debug.Log("Turn off button");
                button.GetComponent<BetterButton>().Interactable = false;
            }

        }
    }

    #endregion

    protected override void OnShow()
    {
        androidLayout.SetActive(true);

        if (TutorialManager.Instance.IsTutorialComplete == false)
        {
            Close();
        }
    }

   

    #endregion

    #region Public Methods

    public void EnterVIP()
    {
        PanelManager.Instance.ShowPanel<EnterVIPanel>();
    }

    public void OnClickHelp()
    {
        // Japanese players get the Japanese contact page and everyone else the English one; the
        // URL opens only from the callback passed to the parent gate.
        if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            PanelManager.Instance.GetPanel<ParentGatePanel>().ConfigureParentalAdviceScreen("Help!", string.Empty,
               () => Application.OpenURL(contactURL_JPN), true);
        }
        else
        {
            PanelManager.Instance.GetPanel<ParentGatePanel>().ConfigureParentalAdviceScreen("Help!", string.Empty,
               () => Application.OpenURL(contactURL_ENG), true);
        }
    }


    public void AdvertisingInformation()
    {
        PanelManager.Instance.ShowPanel<AppInformationPanel>();
    }

    public void OnClickRestorePurchases()
    {
        TorvaRa.MKIAPManager.RestorePurchases();
    }

    public void OnClickRegister()
    {
        EmailController.Instance.Initialize(true);
    }
    #endregion
}
