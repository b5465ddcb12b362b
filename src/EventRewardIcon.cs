using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One milestone icon on the event reward walk.
/// </summary>
public class EventRewardIcon : MonoBehaviour
{
    [SerializeField]
    private Image enabledImage;

    /// <summary>
    /// Sets whether the icon is complete, to reflect in the UI.
    /// </summary>
    /// <param name="complete">Whether the icon is complete.</param>
    public void SetComplete(bool complete)
    {
        enabledImage.enabled = complete;
    }
}
