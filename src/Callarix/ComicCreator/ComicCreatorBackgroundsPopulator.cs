/*
 * Fills its own transform with a list of background choices the first time it is enabled: a camera
 * roll button, then one item per defined background with a texture. Tapping an item schedules
 * gameController.PickBackground with that texture after delayTime seconds through LeanTween, and
 * changes no menus itself. The camera roll flow matches ComicCreatorBackgroundsManager: check
 * permission, then prompt or inform, resume in OnApplicationPause, and show each loaded image in
 * one reused item at sibling index 1. Unlike that class it creates its own CameraRollPicker in
 * Awake and has no tutorial or IAP checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
    // <summary>
    //  Used to create a list of all available backgrounds, including the camera roll with permission from the user
    // </summary>

    public class ComicCreatorBackgroundsPopulator : MonoBehaviour
    {
        [SerializeField]
        private GameObject backgroundListItem;
        [SerializeField]
        private GameObject cameraRollPickerListItem;
        [SerializeField]
        private ComicCreatorController gameController;
        [SerializeField]
        private ComicCreatorBackgrounds backgroundDefinitions;
        /// <summary>
        /// Seconds between a tap and the PickBackground call; 0.5 by default and serialized, so it
        /// can be changed in the inspector.
        /// </summary>
        [SerializeField]
        private float delayTime = 0.5f;
        
        private bool filled = false;
        private bool waitingForPermission = false;
        private GameObject cameraRollPickerListItemInstance;
        private CameraRollPicker cameraRollPicker;

        // Setup camera roll picker to Awake for first init
        void Awake ()
        {
            // AddComponent creates the picker here, so the GameObject needs none beforehand.
            cameraRollPicker = gameObject.AddComponent<CameraRollPicker>();
            cameraRollPicker.onImageLoaded.AddListener(ShowCameraRollBackground);
        }

        // Fill list of background choices
        void OnEnable()
        {
            // Only the first enable builds the list; later enables keep the existing items and any
            // camera roll item.
            if (!filled)
            {
                FillList();
                cameraRollPicker.CheckForPreviousImage();
            }
        }

        protected void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                if (waitingForPermission)
                {
                    waitingForPermission = false;
                    OpenCameraRoll();
                }
            }
        }

        private void FillList()
        {
            filled = true;

            // Clears every child already under this transform, so the list holds only what
            // FillList and ShowCameraRollBackground add.
            foreach(Transform child in transform)
            {
                Destroy(child.gameObject);
            }

            {
                // The camera roll button goes in first, and ShowCameraRollBackground inserts the
                // loaded image at index 1, right after it.
                GameObject cameraRollListItem = Instantiate(cameraRollPickerListItem);
                cameraRollListItem.transform.SetParent(transform, false);

                Button cameraRollButton = cameraRollListItem.GetComponent<Button>();

                cameraRollButton.onClick.AddListener(() =>
                {
                    OpenCameraRoll();
                });
            }

            foreach(ComicCreatorBackgrounds.BackgroundDef background in backgroundDefinitions.backgrounds)
            {
                // Definitions without a texture are skipped and get no list item.
                if(background.texture)
                {
                    GameObject backgroundInstance = Instantiate(backgroundListItem);
                    backgroundInstance.transform.SetParent(transform, false);

                    RawImage backgroundImage = backgroundInstance.GetComponentInChildren<RawImage>();
                    Button button = backgroundInstance.GetComponent<Button>();

                    backgroundImage.texture = background.texture;

                    button.onClick.AddListener(() =>
                    {
                        // Passes the texture the RawImage holds at click time.
                        OnBackgroundClick(backgroundImage.texture);
                    });
                }
            }
        }

        void OpenCameraRoll()
        {
            // Check for Camera Roll permission
            bool permissionStatus = ComicCreatorController.CanSaveToCameraRoll();

            if(!permissionStatus)
            {
                // No permission, so check if permission request was shown previously
                bool requestedAccess = ComicCreatorController.HasRequestedCameraRollAccess();
                if(requestedAccess)
                {
                    // Permission request was shown and camera access deined, so show informative dialog
                    MasterUIController.Instance.ShowGeneralMessageTerm("StationeryShop/Permissions/BackgroundInformation");
                }
                else
                {
                    // No access and no request, so ask for access
                    string message = "StationeryShop/Permissions/CameraRollRequestIOS";

                    if(Application.platform == RuntimePlatform.Android)
                    {
                        message = "StationeryShop/Permissions/CameraRollRequestAndroid";
                    }

                    MasterUIController.Instance.ShowGeneralMessageTerm(message, () =>
                    {
                        // Setting this flag before requesting lets OnApplicationPause retry when
                        // the app resumes after the system dialog.
                        waitingForPermission = true;
                        ComicCreatorController.RequestPermission();
                    });
                }
            }
            else
            {
                // Have permission so open camera roll
                cameraRollPicker.ShowCameraRollPicker();
            }
        }

        public void ShowCameraRollBackground()
        {
            GameObject cameraRollBackgroundInstance = cameraRollPickerListItemInstance;

            if(cameraRollBackgroundInstance == null)
            {
                // Made from the ordinary background item prefab on the first load only; later
                // loads reuse it.
                cameraRollBackgroundInstance = Instantiate(backgroundListItem);
            }

            cameraRollBackgroundInstance.transform.SetParent(transform, false);
            cameraRollBackgroundInstance.transform.SetSiblingIndex(1);

            RawImage backgroundImage = cameraRollBackgroundInstance.GetComponentInChildren<RawImage>();
            Button button = cameraRollBackgroundInstance.GetComponent<Button>();

            backgroundImage.texture = cameraRollPicker.loadedImage;

            // Clears the previous handler so the reused item keeps exactly one.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                OnBackgroundClick(backgroundImage.texture);
            });
            
            cameraRollPickerListItemInstance = cameraRollBackgroundInstance;
        }

        public void OnBackgroundClick(Texture background)
        {
            // For example, with delayTime 0.5, a tap at 2.0 s calls PickBackground at about 2.5 s;
            // a second tap within that half second schedules a second call.
            LeanTween.delayedCall(delayTime, () =>
            {
                gameController.PickBackground(background);
            });
        }
    }
}
