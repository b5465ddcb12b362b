/*
 * Holds the editor-set content for one event street segment and exposes it read-only: scene, load
 * path, background sprite and music, character positions, name lists, particles and extra objects.
 * Activating the segment passes its scene to the hub controller's Transition.
 */
using UnityEngine;
using Callarix.Hub;

public class EventStreetSegment : MonoBehaviour
{
    [SerializeField]
    private Scenes segmentName;

    [SerializeField]
    private string shopkinLoadPath;

    [SerializeField]
    private Sprite backgroundSprite;

    [SerializeField]
    private AudioClip backgroundMusic;

    [SerializeField]
    private Transform[] shopkinPositions;

    [SerializeField]
    private string[] callarix;

    [SerializeField]
    private string[] priorityCallarix;

    [SerializeField]
    private ParticleSystem[] particles;

    [SerializeField]
    private GameObject[] miscellaneous;

    public Scenes SegmentName
    {
        get { return segmentName; }
    }

    public string ShopkinLoadPath
    {
        get { return shopkinLoadPath; }
    }

    public Sprite BackgroundSprite
    {
        get { return backgroundSprite; }
    }

    public AudioClip BackgroundMusic
    {
        get { return backgroundMusic; }
    }

    public Transform[] ShopkinPositions
    {
        get { return shopkinPositions; }
    }

    public string[] Callarix
    {
        get { return callarix; }
    }

    public string[] PriorityCallarix
    {
        get { return priorityCallarix; }
    }

    public ParticleSystem[] Particles
    {
        get { return particles; }
    }

    public GameObject[] Miscellaneous
    {
        get { return miscellaneous; }
    }

    public void ActivateSegment()
    {
        // EventStreetTrigger calls this when the main camera enters the segment's trigger, so
        // scrolling into a segment switches the hub to it.
        HubController.Instance.Transition(segmentName);
    }
}
