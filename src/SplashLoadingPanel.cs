/*
 * Chooses which splash image is visible, and every call shows only the Android image. It runs both
 * from Start and from the startup controller, and repeated calls leave the same state.
 */
using UnityEngine;

public class SplashLoadingPanel : MonoBehaviour {

    [Header("Splash Loading Panel Data")]
    [SerializeField]
    private GameObject Image16x9;
    [SerializeField]
    private GameObject Image4x3;
    [SerializeField]
    private GameObject ImageAndroid;
    private Camera mainCamera;

    void Start()
    {
        UpdateSplashScreen();
    }

    public void UpdateSplashScreen()
    {
        mainCamera = Camera.main;

        Image16x9.SetActive(false);
        Image4x3.SetActive(false);
        ImageAndroid.SetActive(true);
    }
}
