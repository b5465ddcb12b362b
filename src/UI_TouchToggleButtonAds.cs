/*
 * Ad toggle variant. On a press that is not ignored, it flips the value, raises onValueChanged,
 * writes the new value to MKAdManager.AdsEnabled and saves player preferences. Greyed-out buttons
 * ignore presses.
 */
using UnityEngine;
using UnityEngine.Events;

using TorvaRa;

public class UI_TouchToggleButtonAds : UI_TouchToggleButton 
{
    public void OnPressedAdToggle()
    {
        if(greyedOut)
            return;
            
        Toggle();
    }

    private void Toggle()
    {
        isOn = !isOn;        
                
        TargetGraphic.sprite = isOn ? PressedSprite : DisabledSprite;        
        onValueChanged.Invoke(isOn);
        
        MKAdManager.AdsEnabled = isOn;
        PlayerController.Instance.SavePreferences();        
    }
}
