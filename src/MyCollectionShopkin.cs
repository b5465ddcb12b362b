/*
 * Shows one collection tile for a Shopkin. SetShopkin reads the unlock count, favourite flag and
 * new flag from the ShopkinManager, then ShowShopkin loads the discovered or undiscovered image
 * asynchronously, sets the rarity badge and writes the name. HideShopkin, OnDisable and OnDestroy
 * put the transparent texture on both images and unload the loaded texture. The isShowing flag
 * keeps a load that is still pending from applying its result. Refresh reloads the image only when
 * the locked or unlocked state has flipped.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MyCollectionShopkin : MonoBehaviour {
  // Shopkin
  private Shopkin shopkin = null;

  [Header("Shopkin Images")]
  [SerializeField] private TextMeshProUGUI shopkinNameText = null;
  [Header("Shopkin Images")]
  [SerializeField] private RawImage undiscoveredImage = null;  // Shown if player hasn't unlocked
  [SerializeField] private RawImage discoveredImage = null;  // Shown if player has unlocked
  [SerializeField] private Texture2D transparentTexture = null;  // Transparent PNG
  [SerializeField] private SelectedDot favourited;
  [SerializeField] private SelectedDot newDot;
  [SerializeField] private Image nameBadge;
  [SerializeField] private GameObject favouriteIcon;
  [SerializeField] private GameObject notFavouriteIcon;

  private bool isFavourite;
  /// <summary>
  /// The texture LoadImage last applied. It is unloaded whenever the tile hides, is disabled or is
  /// destroyed.
  /// </summary>
  private Texture2D imageTexture = null;

  // Is the shopkin visible on the screen
  private bool isShowing = true;

  private RectTransform rectTransform;
  /// <summary>
  /// Cached from the ShopkinManager by SetShopkin and Refresh. IsUnlocked is true only when the
  /// count is above zero.
  /// </summary>
  private int unlockCount;

  public bool IsShowing {
    get {
      return isShowing;
    }
  }

  public bool IsUnlocked {
    get {
      return unlockCount > 0;
    }
  }

  public string GetShopkinName {
    get {
      return shopkin.Name;
    }
  }

  private void Awake() {
    rectTransform = GetComponent<RectTransform>();
  }

  private void OnEnable() {

  }

  private void OnDisable() {
    // The textures are swapped to transparent before the unload, so neither RawImage still points
    // at the released asset.
    HideImage();
    Resources.UnloadAsset(imageTexture);
  }

  private void OnDestroy() {
    HideImage();
    Resources.UnloadAsset(imageTexture);
  }

  public void SetShopkin(Shopkin shopkin) {
    this.shopkin = shopkin;
    unlockCount = Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(shopkin);
    isFavourite = Singleton<MasterController>.Instance.ShopkinManager.IsShopkinFavourited(shopkin);
    favourited.SetSelected(isFavourite);
    // The new dot shows only for a Shopkin that is both new and unlocked.
    newDot.SetSelected(Singleton<MasterController>.Instance.ShopkinManager.IsShopkinNew(shopkin) && Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(shopkin) > 0);
    // The new flag is read before this call, so the dot reflects the state from before this view.
    Singleton<MasterController>.Instance.ShopkinManager.MarkShopkinAsSeen(shopkin);
    ShowShopkin();
  }

  public void SelectedDotPressed() {
    // Flips the local flag, writes it to the manager and saves it, then updates the dot to match.
    isFavourite = !isFavourite;
    Singleton<MasterController>.Instance.ShopkinManager.SetShopkinFavourited(shopkin, isFavourite);
    Singleton<MasterController>.Instance.ShopkinManager.SaveFavouriteCallarix();
    favourited.SetSelected(isFavourite);
  }

  public void Refresh() {
    bool wasUnlocked = IsUnlocked;
    unlockCount = Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(shopkin);
    if (wasUnlocked != IsUnlocked) {
      if (IsUnlocked) {
        // The image that is about to be hidden gives up its texture. ShowImage then switches the
        // images and loads the other one.
        Resources.UnloadAsset(undiscoveredImage.texture);
        undiscoveredImage.texture = transparentTexture;
      } else {
        Resources.UnloadAsset(discoveredImage.texture);
        discoveredImage.texture = transparentTexture;
      }
      ShowImage();
    }
  }

  public void ShowDetails() {
    if (shopkin == null) {
      return;
    }

    if (IsUnlocked) {
      Singleton<PanelManager>.Instance.GetPanel<ShopkinDetailsPanel>().Show(shopkin, null, false);
    }
  }

  public float GetYPosition() {
    // Offset inside the scroll content (tile, team, content), as MyCollectionTeam.GetYPosition gives.
    RectTransform team = transform.parent as RectTransform;
    // Adds the parent team's offset to this tile's local Y. For example, local Y -120 under a team
    // at anchored Y -400 gives -520.
    return rectTransform.localPosition.y + (team != null ? team.anchoredPosition.y : 0f);
  }

  /// <summary>
  /// Show Shopkin and load it's image async
  /// </summary>
  public void ShowShopkin() {
    isShowing = true;
    ShowImage();
    SetRarity();

    if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese") {
      // The season is the first character of ShopkinId. A non-digit there makes int.Parse throw.
      int season = int.Parse(shopkin.ShopkinId.Substring(0, 1));

      // If season = 1, 2 or 3 then fetch the shopkin name, otherwise show the ID
      if (season != 0 && season <= 3) {
        shopkinNameText.text = I2.Loc.ScriptLocalization.Get("MyCollectionsCallarix/" + shopkin.ShopkinId);
      } else {
        shopkinNameText.text = shopkin.ShopkinId;
      }
    } else {
      shopkinNameText.text = I2.Loc.ScriptLocalization.Get("MyCollectionsCallarix/" + shopkin.ShopkinId);
    }
  }

  /// <summary>
  /// Set shopkin to non visible and unload it's image texture
  /// </summary>
  public void HideShopkin() {
    isShowing = false;
    HideImage();
    Resources.UnloadAsset(imageTexture);
    undiscoveredImage.enabled = false;
    discoveredImage.enabled = false;
  }

  /// <summary>
  /// This will load the texture of shopkin and apply it
  /// to the relative RawImage component.
  /// </summary>
  IEnumerator LoadImage() {
    if (!isShowing) {
      yield break;
    }

    string imagePath = string.Empty;
    RawImage imageToUpdate = null;
    // The unlock state chooses both the path and the target image, so the texture always goes onto
    // the image ShowImage made visible.
    if (IsUnlocked) {
      imagePath = shopkin.DiscoveredImagePath(Shopkin.ImageSize.Small);
      imageToUpdate = discoveredImage;
    } else {
      imagePath = shopkin.UndiscoveredImagePath();
      imageToUpdate = undiscoveredImage;
    }

    ResourceRequest request = Resources.LoadAsync<Texture2D>(imagePath);
    yield return request;

    // A tile hidden while the load was pending does not keep the loaded texture.
    if (!isShowing) {
      if (request.asset != null) {
        Resources.UnloadAsset(request.asset);
      }
      yield break;
    }

    // A failed load or a non-texture asset leaves the cast null, and the image is given no
    // texture.
    imageTexture = request.asset as Texture2D;
    imageToUpdate.texture = imageTexture;
  }

  private void HideImage() {
    undiscoveredImage.texture = transparentTexture;
    discoveredImage.texture = transparentTexture;
  }

  public void ShowImage() {
    // Both the GameObject and the component are toggled, so exactly one of the two images is
    // active and enabled.
    undiscoveredImage.gameObject.SetActive(!IsUnlocked);
    undiscoveredImage.enabled = !IsUnlocked;
    discoveredImage.gameObject.SetActive(IsUnlocked);
    discoveredImage.enabled = IsUnlocked;

    StartCoroutine(LoadImage());
  }

  private void UpdateFavouriteIcon() {
  }

  public void ToggleFavourite() {
    UpdateFavouriteIcon();
  }

  private void SetRarity() {
    // Requires a MyCollectionPanel in the scene. The scene is searched on every call.
    nameBadge.sprite = FindObjectOfType<MyCollectionPanel>().GetShopkinRarityBadgeImage(shopkin.Rarity);
  }
}
