/*
 * Swaps a renderer's material to match the current I2 language, both on enable and when Localize
 * is called after a language switch.
 */
using UnityEngine;
using I2.Loc;

public class LocalizeMaterial : MonoBehaviour
{
    [SerializeField]
    private Renderer localizedRenderer;

    [SerializeField]
    private Material englishMaterial;
    [SerializeField]
    private Material japaneseMaterial;

    public void OnEnable()
    {
        Localize();
    }

    public void Localize()
    {
        // Only the exact name "Japanese" selects the Japanese material; every other language falls
        // back to English.
        switch (LocalizationManager.CurrentLanguage)
        {
            case "English":
                localizedRenderer.material = englishMaterial;
                break;
            case "Japanese":
                localizedRenderer.material = japaneseMaterial;
                break;
            default:
                localizedRenderer.material = englishMaterial;
                break;
        }
    }
}
