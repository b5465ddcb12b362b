/*
 * Shows the app version, prefixed with "v", in this object's TextMeshPro label at startup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VersionUpdater: MonoBehaviour
{
    private void Awake()
    {
        GetComponent<TextMeshProUGUI>().text = "v" + Application.version;
    }
}
