/*
 * Loading popup meant to be opened through Show(term). The term is stored and displayed before the
 * base Show runs, because a popup shown with no term closes itself at once.
 */
using Callarix.Constants;
using TorvaRa;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPopupPanel : Panel
{
    [SerializeField]
    [Header ("Loading Pop Up Panel")]
    TextMeshProxyUGUI loadingText;

    string loadingTextTerm = string.Empty;

    protected override void OnShow ()
    {
        base.OnShow ();

        if (string.IsNullOrEmpty (loadingTextTerm))
        {
            Debug.Log ("Loading Term Not Set");
            Close ();
        }
    }

    protected override void OnHide ()
    {
        base.OnHide ();
        // Clearing the term on hide means a later plain Show() without a term closes immediately.
        loadingTextTerm = null;
    }

    public void Show (string term)
    {
        loadingTextTerm = term;
        loadingText.text = loadingTextTerm;
        Show ();
    }

}
