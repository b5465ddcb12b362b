/*
 * Two-image toggle that shows the enabled image when IsEnabled is true and the disabled one
 * otherwise, flipping on clicks of a BetterButton on the same object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SpriteToggle : MonoBehaviour {

    [SerializeField]
    private Image enabled;
    [SerializeField]
    private Image disabled;

    public bool IsEnabled { get; private set; }
    

   void Start()
    {
       
        BetterButton button;

        if ((button = GetComponent<BetterButton>()) != null)
        {
            button.OnClickHandler.AddListener(Toggle);
        }

        // Syncs the images to IsEnabled, which stays false unless SetEnabled ran earlier.
        Initiallize();
    }

   void Initiallize()
    {
        enabled.gameObject.SetActive(IsEnabled);
        disabled.gameObject.SetActive(!IsEnabled);
    }
    public void Toggle()
    {
        IsEnabled = !IsEnabled;
        Initiallize();
    }

    public void SetEnabled(bool enabled)
    {
        IsEnabled = enabled;
        Initiallize();
    }
  
}
