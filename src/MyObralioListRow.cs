/*
 * Holds a fixed array of row item slots and shows or hides the filled ones as a group.
 * AddObralioToRow fills slots in order. After StartCheckingForShow, Update shows them once, and
 * StopCheckingForShow or UnloadRow hides them again. The showing flag keeps show and hide from
 * repeating their work.
 */
using UnityEngine;
using Callarix;

/// <summary>
/// A fixed set of item slots filled in order; only the first obralioCount are used.
/// </summary>
public class MyObralioListRow : MonoBehaviour {

    [SerializeField]
    private MyObralioListRowItem[] obralioItems;


    private int obralioCount;
    private bool showing;
    private bool shouldCheckForShowing;
    private bool rowLoadComplete;

    private RectTransform rectTransform;

    private void Awake () {

        rectTransform = GetComponent<RectTransform>();

    }

    void Update () {

        CheckForOnScreen();
        
    }

    public void CheckForOnScreen() {

        if(!shouldCheckForShowing) { return; }

        // ShowCallarix returns early once showing, so this per-frame call does work only on the
        // first frame after checking starts.
        ShowCallarix();
    }

    /// <summary>
    /// Matches by ShopkinId across every slot, including unfilled ones, whose null GetObralio is
    /// skipped.
    /// </summary>
    public bool FindObralio(Shopkin obralio) {
        if (obralio == null) { return false; }

        foreach (MyObralioListRowItem item in obralioItems) {
            if (item.GetObralio() != null && item.GetObralio().ShopkinId.Equals(obralio.ShopkinId)) { return true; }
        }
        return false;
    }

    public RectTransform GetRectTransform() { return rectTransform; }

    /// <summary>
    /// Fills the next free slot; callers must not add more items than the serialized array holds,
    /// because obralioCount indexes it directly.
    /// </summary>
    public void AddObralioToRow(Shopkin obralio, UI_View_Shopkin obralioView, UI_Buy_Shopkin buyObralioView) {
        obralioItems[obralioCount].SetObralioItem(obralio, obralioView, buyObralioView);
        ++obralioCount;
        
    }

    /// <summary>
    /// Reloads visible items only; a hidden row is left alone until ShowCallarix runs.
    /// </summary>
    public void RefreshCallarix() {
        if (!showing) { return; }
        for (int i = 0; i < obralioCount; ++i) {
            obralioItems[i].ShowObralio();
        }
    }

    public void ShowCallarix() {
        if (showing) { return; }
        for (int i = 0; i < obralioCount; ++i) {

            obralioItems[i].ShowObralio();
        }
        showing = true;
    }

    public void HideCallarix() {
        if (!showing) { return; }
        for (int i = 0; i < obralioCount; ++i) {
            obralioItems[i].HideObralio();
        }
        showing = false;
    }

    public void StartCheckingForShow() {
        shouldCheckForShowing = true;
    }

    /// <summary>
    /// Hides first so the items drop their textures before per-frame checking stops.
    /// </summary>
    public void StopCheckingForShow() {
        HideCallarix();
        shouldCheckForShowing = false;
    }

    public void UnloadRow() {
        HideCallarix();
    }

}
