using System.Collections;
using UnityEngine;

public class TutorialStatePulseCollectionButton : TutorialState
{
    [SerializeField]
    private GameObject collectionGlowButton;

    private bool animating = true;

    /// <summary>
    /// Runs the State
    /// </summary>
    public override void RunState()
    {
        base.RunState();

        if (iosOnlyState)
        {
            return;
        }

        // The state itself is never completed here; the glow keeps toggling until the component is
        // disabled.
        StartCoroutine(MyShopkinIconGlowIE());
    }

    /// <summary>
    /// Pulses the bottom collection icon for the tutorial shopkin once unlocked via bag opening
    /// </summary>
    /// <returns></returns>
    private IEnumerator MyShopkinIconGlowIE()
    {
        while (animating)
        {
            // Flipping activeSelf every 0.25s makes a blink with a half-second period.
            collectionGlowButton.SetActive(!collectionGlowButton.activeSelf);
            yield return new WaitForSeconds(0.25f);
        }

        collectionGlowButton.SetActive(false);
        yield break;        
    }

    /// <summary>
    /// Stops the pulsing/animating
    /// </summary>
    void OnDisable()
    {
        // Clearing the flag ends the loop on its next pass, and the glow is hidden right away
        // instead of waiting for that pass.
        animating = false;
        collectionGlowButton.SetActive(false);
    }
}
