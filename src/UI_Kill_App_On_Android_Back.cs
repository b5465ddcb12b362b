/*
 * Quits the application when Escape (the Android back key) is pressed in the Shopville scene.
 * Quitting is skipped while a UI_Close_On_Android_Back object exists, while a tutorial is active,
 * or while any listed child screen is active in the hierarchy.
 */
using UnityEngine;
using TorvaRa;
using PolyAndCode.UI;

public class UI_Kill_App_On_Android_Back : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] childScreenWithBackButtons;

    void Update () 
    {

        if (Singleton<MasterController>.Instance.currentGame != Scenes.Shopville)
        {
            return;
        }

		if(Input.GetKeyDown(KeyCode.Escape) && FindObjectOfType<UI_Close_On_Android_Back>() == null)
        {
            if(!Singleton<TutorialManager>.Instance.IsTutorialActive)
            {
                // Any active child screen that has its own back button blocks quitting.
                foreach (GameObject childBackButton in childScreenWithBackButtons)
                {
                    if(childBackButton.activeInHierarchy == true)
                    {
                        return;
                    }
                }

                if(Application.platform == RuntimePlatform.Android)
                {
                    Debug.LogError("Quit");
                }

                Application.Quit();

            }
        }
	}
}
