using Callarix.Hub;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows which of the three lockets are collected. When all three are present, closing the panel
/// unlocks the secret street.
/// </summary>
public class LilSecretsLocketPanel : Panel
{

    [SerializeField]
    private BetterButton submitButton;
    [SerializeField]
    private Sprite[] LocketSprites;
    [SerializeField]
    private SpriteToggle[] Lockets;
    [SerializeField]
    private SpriteToggle[] CheckBoxes;

    [SerializeField]
    private Image[] LocketImages;

    private bool allUnlocked = false;//this bool is only true when all lockets are introduced and toggled through correctly

    protected override void OnShow()
    {
        base.OnShow();

        foreach (var locket in Lockets)
        {
            locket.SetEnabled(false);
        }

        foreach (var img in CheckBoxes)
        {
            img.SetEnabled(false);

        }

        //Image stuff
        for (int i = 0; i < 3; i++)
        {
            int result;
            if ((result = TorvaRa.MKPlayerPrefs.GetInt("Locket_Index_" + i, -1)) == -1)
            {
                result = Random.Range(0, LocketSprites.Length);
                TorvaRa.MKPlayerPrefs.SetInt("Locket_Index_" + i, result);
            }

            LocketImages[i].sprite = LocketSprites[result];
            LocketImages[i].preserveAspect = true;

        }

        // Starts true and is cleared by any locket that is not unlocked. The locket ids run 1 to 3
        // and map to array slots 0 to 2.
        allUnlocked = true;
        
        if (MasterController.Instance.UnlockManager.IsLocketUnlocked(1) == true)
        {
            Lockets[0].SetEnabled(true);
            CheckBoxes[0].SetEnabled(true);

        }
        else
            allUnlocked = false;

        if (MasterController.Instance.UnlockManager.IsLocketUnlocked(2) == true)
        {
            Lockets[1].SetEnabled(true);
            CheckBoxes[1].SetEnabled(true);

        }
        else
            allUnlocked = false;

        if (MasterController.Instance.UnlockManager.IsLocketUnlocked(3) == true)
        {
            Lockets[2].SetEnabled(true);
            CheckBoxes[2].SetEnabled(true);
        }
        else
            allUnlocked = false;
        
    }

    

    /// <summary>
    /// Unlocking happens on close. Outside Shopville the game loads Shopville instead of unlocking
    /// the street here.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();

        if(MasterController.Instance.currentGame == Scenes.Shopville)
            OverworldCameraRayCaster.Instance.DisableCameraPanning(false);

        if (allUnlocked && MasterController.Instance.currentGame == Scenes.Shopville)
            UnlockStreet();
        else if (allUnlocked)
            
            MasterController.Instance.LoadScene(Scenes.Shopville);//this and the if statement above make sure that you get the exact same instance of the game who called you in the first time. because OnHide is called when you lose the panel
    }

    /// <summary>
    /// Expects exactly the street object in the loaded scene; FindObjectOfType returns null if it
    /// is absent.
    /// </summary>
    private void UnlockStreet()
    {
        // Unlock the street when this panel is closed.
        HubInteractableLilSecretsOverworld street = GameObject.FindObjectOfType<HubInteractableLilSecretsOverworld>();
        street.UnlockStreet();
    }
}
