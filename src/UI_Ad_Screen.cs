/*
 * Shows the advertising settings screen. The ad toggle mirrors MKAdManager.AdsEnabled on start and
 * on each enable. When no ad provider is available, the toggle is greyed out and an upgrade
 * message is shown.
 */
using UnityEngine;

using TMPro;

using TorvaRa;

public class UI_Ad_Screen : MonoBehaviour         
{
    [SerializeField]
    private UI_TouchToggleButtonAds _adToggle;
    
    [SerializeField]
    private GameObject _iosUpgradeMessage;
    
    [SerializeField]
    private TextMeshProUGUI _advertisingInfoText;
    
    private void Start()
    {
        _adToggle.isOn = MKAdManager.AdsEnabled;
        
        if(!MKAdManager.AdProviderAvailable())
        {
            _adToggle.GreyOutButton();
            _iosUpgradeMessage.SetActive(true);
        }
    }

    /// <summary>
    /// This is read again on every enable, so the toggle reflects changes made while the screen was
    /// hidden.
    /// </summary>
    private void OnEnable()
    {
        _adToggle.isOn = MKAdManager.AdsEnabled;
    }
    
    public void OnClickTermsOfService()
    {
        
    }
    
    public void OnClickPrivacyPolicy()
    {
        
    }

    private void OpenPrivacyPolicyWebsite()
    {
        Application.OpenURL("http://www.studio.example/privacy-policy/");
    }
}
