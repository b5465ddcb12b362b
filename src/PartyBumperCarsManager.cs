/*
 * Singleton that ties the UI and the player together. StartGame sets the player moving, and
 * LoseGame returns the player to its start state and restores the UI's start button. Instance is
 * assigned in Awake so that other scripts can read it in their Start.
 */
using UnityEngine;

public class PartyBumperCarsManager : MonoBehaviour
{
    private PartyBumberCarsUI pbcUI;
    private LevelPooling levelPooling; 

    [SerializeField]
    private PlayerMovement playerMovement;

    public static PartyBumperCarsManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this ;
    }

    // Use this for initialization
    void Start ()
    {
        pbcUI = PartyBumberCarsUI.Instance;
        levelPooling = LevelPooling.Instance;

        // Caps the frame rate at 60; player movement scales by deltaTime, so its speeds stay per
        // second.
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update ()
    {

	}

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void StartGame()
    {
        playerMovement.IsMoving = true;
    }

    public void LoseGame()
    {
        playerMovement.Reset();
        pbcUI.LoseGame();
    }
}
