/*
 * Builds the Stationery Shop's background picker list once: a camera roll button first, then one
 * item per defined background that has a texture. A tap on a locked background with an IAP id
 * opens the shop; a tap on any other background calls PickBackground and then ShowMainMenu on the
 * comic creator controller. When the tutorial is on its background-picking step, only the
 * Smallmart item is clickable, its Glow child is lit and the tutorial state is advanced. Camera
 * roll access goes through a permission prompt that is resumed in OnApplicationPause, and each
 * image the CameraRollPicker loads fills a single reused list item placed after the camera roll
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Callarix.ComicCreator
{

    // <summary>
    //  Used in Stationary Shop to manage background creation, both as default backgrounds or from the camera roll
    // </summary>

    public class ComicCreatorBackgroundsManager : MonoBehaviour
    {
        // Variables
        [SerializeField]
        private GameObject backgroundListItem;
        [SerializeField]
        private GameObject cameraRollPickerListItem;

        [SerializeField]
        private ComicCreatorBackgrounds backgroundDefinitions;

        // References
        [SerializeField]
        private RectTransform backgroundList;
        [SerializeField]
        private ComicCreatorController comicCreatorController;

        /// <summary>
        /// Fetched in Awake with GetComponent, so a CameraRollPicker must already sit on this
        /// GameObject.
        /// </summary>
        private CameraRollPicker cameraRollPicker;
        /// <summary>
        /// The one list item that shows the loaded camera roll image; later loads reuse it instead
        /// of adding another.
        /// </summary>
        private GameObject cameraRollPickerListItemInstance;
        private List<GameObject> backGrounds;

        // State
        private bool filled = false;
        /// <summary>
        /// Set true after the first fill's previous-image check; from then on, each image loaded is
        /// applied as the background as well as listed.
        /// </summary>
        private bool loadCameraRollBackgroundImmediately = false;
        private bool inTutorial;
        /// <summary>
        /// True from when the user accepts the request prompt until the app resumes, so
        /// OnApplicationPause knows to retry opening the camera roll.
        /// </summary>
        private bool waitingForPermission = false;

        void Awake()
        {
            cameraRollPicker = GetComponent<CameraRollPicker>();
            cameraRollPicker.onImageLoaded.AddListener(ShowCameraRollBackground);
        }

        void OnEnable()
        {
            // Read before FillList so that the first fill knows whether to limit click handlers to
            // the tutorial item.
            inTutorial = (comicCreatorController.tutorialState == ComicCreatorController.TutorialStates.PickBackground);

            if (!filled)
            {
                // FillList runs only on the first enable, so the tutorial limits chosen then stay
                // on the buttons for the life of this component.
                FillList();

                cameraRollPicker.CheckForPreviousImage();
                loadCameraRollBackgroundImmediately = true;
            }

            if(inTutorial)
            {
                // Moves the enum to the step after PickBackground, so a later enable no longer
                // counts as being in the tutorial.
                comicCreatorController.tutorialState = comicCreatorController.tutorialState + 1;

                // SpeechBubblePanel takes its callback only when shown, so the glow is lit now, under the intro bubble.
                OnTutorialComplete();
            }
        }

        void OnTutorialComplete()
        {
            if(backGrounds != null)
            {
                foreach(GameObject background in backGrounds)
                {
                    // Matches the name FillList copies from the definition id; the item prefab is
                    // expected to have a child named Glow.
                    if(inTutorial && background.name == "Smallmart")
                    {
                        background.transform.Find("Glow").gameObject.SetActive(true);
                    }
                }
            }
        }

        private void FillList()
        {
            filled = true;

            // Added first so it sits at sibling index 0, which ShowCameraRollBackground relies on
            // when it inserts at index 1.
            GameObject cameraRollListItem = Instantiate(cameraRollPickerListItem);
            cameraRollListItem.transform.SetParent(backgroundList, false);

            Button cameraRollButton = cameraRollListItem.GetComponent<Button>();

            // During the tutorial the camera roll button gets no click handler at all.
            if(!inTutorial)
            {
                cameraRollButton.onClick.AddListener(() =>
                {
                    OpenCameraRoll();
                });
            }

            backGrounds = new List<GameObject>();

            foreach(ComicCreatorBackgrounds.BackgroundDef background in backgroundDefinitions.backgrounds)
            {
                // Definitions without a texture are skipped and get no list item.
                if(background.texture)
                {
                    GameObject backgroundInstance = Instantiate(backgroundListItem);
                    backgroundInstance.transform.SetParent(backgroundList, false);

                    RawImage backgroundImage = backgroundInstance.GetComponentInChildren<RawImage>();
                    Button backGroundbutton = backgroundInstance.GetComponent<Button>();

                    backgroundImage.texture = background.texture;
                    // Held in a local so that each click handler checks its own item's IAP id.
                    string iapName = background.iapId;

                    backGrounds.Add(backgroundInstance);

                    backgroundInstance.name = background.id;
                    
                    // Outside the tutorial every item is clickable; inside it, only Smallmart is.
                    if(!inTutorial || background.id == "Smallmart")
                    {
                        backGroundbutton.onClick.AddListener(() =>
                        {
                            // A null or empty IAP id means free; otherwise StoreController must
                            // report the item unlocked, or the shop UI opens instead.
                            if(!string.IsNullOrEmpty(iapName) && !StoreController.Instance.IsItemUnlocked(iapName))
                            {
                                comicCreatorController.OpenShopUI();
                            }
                            else
                            {
                                // Reads the RawImage texture at click time rather than the
                                // definition's texture.
                                SetBackground(backgroundImage.texture);
                            }
                        });
                    }
                }
            }
        }

        protected void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                if (waitingForPermission)
                {
                    Debug.Log("Returing from permission screen");
                    waitingForPermission = false;
                    // Re-runs the whole permission check now that the user is back from the system
                    // dialog.
                    OpenCameraRoll();
                }
            }
        }

        private void OpenCameraRoll()
        {
            // Check for Camera Roll permission
            bool permissionStatus = ComicCreatorController.CanSaveToCameraRoll();

            if (!permissionStatus)
            {
                // No permission, so check if permission request was shown previously
                bool requestedAccess = ComicCreatorController.HasRequestedCameraRollAccess();
                if (requestedAccess)
                {
                    // Permission request was shown and camera access deined, so show informative dialog
                    MasterUIController.Instance.ShowGeneralMessageTerm("StationeryShop/Permissions/BackgroundInformation");
                }
                else
                {
                    // No access and no request, so ask for access
                    string message = "StationeryShop/Permissions/BackgroundRequestIOS";

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        message = "StationeryShop/Permissions/BackgroundRequestAndroid";
                    }

                    // The callback sets waitingForPermission before it requests, so the next
                    // resume re-runs OpenCameraRoll.
                    MasterUIController.Instance.ShowGeneralMessageTerm(message, () =>
                    {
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
                cameraRollBackgroundInstance = Instantiate(backgroundListItem);
            }

            cameraRollBackgroundInstance.transform.SetParent(backgroundList, false);
            // Index 1 places the image right after the camera roll button and before the default
            // backgrounds.
            cameraRollBackgroundInstance.transform.SetSiblingIndex(1);

            RawImage backgroundImage = cameraRollBackgroundInstance.GetComponentInChildren<RawImage>();
            Button button = cameraRollBackgroundInstance.GetComponent<Button>();

            backgroundImage.texture = cameraRollPicker.loadedImage;

            // Clears the previous handler so that a reused item keeps exactly one.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                SetBackground(backgroundImage.texture);
            });

            cameraRollPickerListItemInstance = cameraRollBackgroundInstance;

            // On the first enable this applies the remembered camera roll image straight away.
            if (loadCameraRollBackgroundImmediately)
            {
                SetBackground(cameraRollPicker.loadedImage);
            }
        }

        /// <summary>
        /// Every click path that applies a background ends here: apply the texture, then return to
        /// the main menu.
        /// </summary>
        private void SetBackground(Texture tex)
        {
            comicCreatorController.PickBackground(tex);
            comicCreatorController.ShowMainMenu();
        }
    }
}
