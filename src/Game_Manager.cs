/*
 * Holds coin and bag-progress values, and every frame copies blindbagPercentage into the bar
 * Image's fill amount, which Unity reads as 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Game_Manager : MonoBehaviour
{
    private static Game_Manager _instance;

    public static Game_Manager Instance
    {
        get
        {
            // Lazily finds the scene instance on first access and returns null if none exists.
            if (_instance == null) {
                _instance = FindObjectOfType<Game_Manager>();
            }

            return _instance;
        }
    }

    public int coinsEarned;
    public float blindbagPercentage;
    public float coinValue;
    public GameObject blindbagBar;

    private void Update()
    {
        Image bagImage = blindbagBar.GetComponent<Image>();
        bagImage.fillAmount = blindbagPercentage;
    }
}
