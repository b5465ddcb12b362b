/*
 * Singleton UI for bumper cars. It forwards the start request to the manager, which it caches in
 * Start, and hides the start button; on a loss it shows the button again.
 */
using UnityEngine;

public class PartyBumberCarsUI : MonoBehaviour
{
    private PartyBumperCarsManager pbcManager;

    [SerializeField]
    private GameObject startButton;

    public static PartyBumberCarsUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        pbcManager = PartyBumperCarsManager.Instance;
	}

    private void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer instance set in Awake is not
        // wiped.
        if (Instance == this)
            Instance = null;
    }

    public void StartGame()
    {
        pbcManager.StartGame();
        startButton.SetActive(false);
    }

    public void LoseGame()
    {
        startButton.SetActive(true);
    }
}
