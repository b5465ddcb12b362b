/*
 * Refills its title and body from localization terms each time it is shown, so they follow the
 * current language.
 */
using UnityEngine;
using I2.Loc;
using TMPro;

public class VIPInfoPanel : Panel
{
    [HeaderAttribute("VIP Info Panel Data")]
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI bodyText;

    protected override void OnShow()
    {
        base.OnShow();
        SetCopyText();
    }

    private void SetCopyText()
    {
        titleText.text = ScriptLocalization.Get("Parse/VIP/Error/CodeHelpTextTitle");
        bodyText.text = ScriptLocalization.Get("Parse/VIP/Error/CodeHelpTextBody");
    }
}
