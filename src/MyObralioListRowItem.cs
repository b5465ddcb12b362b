/*
 * Displays one item in a list row: a lazily loaded image, a rarity-coloured title and count, and a
 * localized name. SetObralioItem stores the data and the view to open on tap. ShowObralio fills
 * the text and starts a delayed asynchronous texture load, and HideObralio clears everything and
 * unloads the texture. The onScreen flag links the two, so a load in flight discards its result if
 * the item was hidden meanwhile.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;
using Callarix;
using I2.Loc;

public class MyObralioListRowItem : MonoBehaviour {

    private Shopkin obralio;
    [SerializeField]
    private RawImage image;
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private TextMeshProUGUI count;
    [SerializeField]
    private TextMeshProUGUI obralioNameText;

    [SerializeField]
    private Texture2D transparentTexture;

    /// <summary>
    /// Texture currently loaded from Resources; it is unloaded on hide, disable and destroy, with
    /// the transparent placeholder assigned first so the RawImage is not left showing it.
    /// </summary>
    private Texture2D imageTexture;

    private RectTransform rectTransform;

    /// <summary>
    /// Resting vertical position of the count label, recorded once so ShowObralio offsets from it
    /// rather than from a position it already moved.
    /// </summary>
    private float countStartY;

    private bool onScreen;

    private UI_View_Shopkin obralioView;
    private UI_Buy_Shopkin buyObralioView;

    private void Awake() {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.localScale = Vector3.one;
        image.rectTransform.localScale = Vector3.one;
        title.rectTransform.localScale = Vector3.one;
        count.rectTransform.localScale = Vector3.one;
        countStartY = count.rectTransform.localPosition.y;
    }

    private void OnEnable() {
        image.texture = transparentTexture;
    }

    private void OnDisable() {
        image.texture = transparentTexture;
        Resources.UnloadAsset(imageTexture);
    }

    private void OnDestroy() {
        image.texture = transparentTexture;
        Resources.UnloadAsset(imageTexture);
    }

    public void SetObralioItem (Shopkin obralio, UI_View_Shopkin obralioView, UI_Buy_Shopkin buyObralioView) {
        
        this.obralio = obralio;
        this.obralioView = obralioView;
        this.buyObralioView = buyObralioView;
    }

    /// <summary>
    /// Opens the detail view only for items unlocked at least once; undiscovered items ignore the
    /// tap.
    /// </summary>
    public void ShowDetails() {

        if (GetObralio() == null) { return; }

        if (MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(GetObralio()) > 0) {
            obralioView.SetShopkin(GetObralio());
            obralioView.Show(true);
        }

    }

    public Shopkin GetObralio() { return this.obralio; }

    public void ShowObralio() {

        onScreen = true;

        image.enabled = true;
        title.enabled = true;
        count.enabled = true;

        // The coroutine waits 0.1 s and aborts if HideObralio ran meanwhile, avoiding loads for
        // rows scrolled past.
        StartCoroutine(LoadImage());

        title.color = obralio.GetRarityColor();
        int collected = MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(obralio);
        // Zero unlocks shows no count; for example, 3 unlocks shows x3.
        count.text = (collected == 0) ? string.Empty : "x" + collected;
        count.color = obralio.GetRarityColor();

        if(!string.IsNullOrEmpty(title.text)) {
            title.ForceMeshUpdate();
        }

        // When the title lays out on one line, the count sits 50 units above its start position;
        // any other line count, or missing text info, restores the start position.
        if (title.textInfo != null && title.textInfo.lineCount == 1) {
            count.rectTransform.localPosition = new Vector3(count.rectTransform.localPosition.x, countStartY + 50, count.rectTransform.localPosition.z);
        } else {
            count.rectTransform.localPosition = new Vector3(count.rectTransform.localPosition.x, countStartY, count.rectTransform.localPosition.z);
        }

        obralioNameText.text = ScriptLocalization.Get(obralio.Name);

    }

    IEnumerator LoadImage() {

        yield return new WaitForSeconds(0.1f);

        if(!onScreen) {
            yield break;
        }

        // Undiscovered art is the default; items unlocked at least once switch to the small
        // discovered image.
        string imagePath = obralio.UndiscoveredImagePath();
        if (MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(obralio) > 0) {
            imagePath = obralio.DiscoveredImagePath(Shopkin.ImageSize.Small);
        }

        ResourceRequest request = Resources.LoadAsync<Texture2D>(imagePath);
        yield return request;

        // The item was hidden while loading, so the freshly loaded asset is released instead of
        // assigned.
        if (!onScreen) {
            Resources.UnloadAsset(request.asset);
            yield break;
        }

        imageTexture = request.asset as Texture2D;
        image.texture = imageTexture;
    }

    public void HideObralio() {

        onScreen = false;

        image.texture = transparentTexture;
        Resources.UnloadAsset(imageTexture);
        title.text = string.Empty;
        count.text = string.Empty;
        image.enabled = false;
        title.enabled = false;
        count.enabled = false;

    }

}
