/*
 * On click, opens a store or web link chosen by the running platform.
 */
using UnityEngine;

public class OpenWebsiteForPlatform : MonoBehaviour {
    [SerializeField]
    private bool showParentGateFirstIOS;
    [SerializeField]
    private bool showParentGateFirstAndroid;
    [SerializeField]
    public string websiteIOS;
    [SerializeField]
    public string websiteAndroid;
    
    public virtual void OnClick() {
        // && binds tighter than ||, so each gate flag applies only on its own platform; the link
        // opens here only when that platform's flag is off.
        if(showParentGateFirstIOS && Application.platform == RuntimePlatform.IPhonePlayer
            || showParentGateFirstAndroid && Application.platform == RuntimePlatform.Android) {
        } else {
            OpenWebsite();
        }
    }
    
    void OpenWebsite() {
        // Every platform except Android, the editor included, gets the iOS address.
        string url = websiteIOS;
        if(Application.platform == RuntimePlatform.Android) {
            url = websiteAndroid;
        }
        
        Application.OpenURL(url);
    }
}
