/*
 * Makes a hub character wander left and right within limitX of its starting x, switching between
 * random walks and idle pauses, and lets a tap play one of three interaction animations with a
 * sound. Update moves it only while isWalking is set and forceIdle is not. StartIdle and
 * StartWalking set the animator trigger and turn the model with iTween; StartIdle also schedules
 * the next walk. The dancing flag stops the idle timer from starting a walk during an interaction,
 * and forceIdle, set by Interact(false), blocks walking until a later Interact(true).
 */
using UnityEngine;
using System.Collections;

public class HubShopkin : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private float limitX;

    [SerializeField]
    private float walkSpeed;

    [SerializeField]
    private bool flipDir;

    private float startX;
    private float minX;
    private float maxX;

    private float minWalkTime = 3f;
    private float maxWalkTime = 7f;

    private float minIdleTime = 1f;
    private float maxIdleTime = 2f;

    private float walkTime;

    private int walkDirection = 1;

    private bool isWalking;

    private float startWalkTime;

    private bool forceIdle;

    private bool dancing;

    [SerializeField]
    private string name;

    private bool isUnlocked;

    private bool isActive;

    public string Name
    {
        get { return name; }
    }

    public bool IsUnlocked
    {
        get { return isUnlocked; }
        set { isUnlocked = value; }
    }

    public bool IsActive
    {
        get { return isActive; }
        set
        {
            isActive = value;
            gameObject.SetActive(value);
        }
    }

    [SerializeField]
    private GameObject sunnies;

    private bool wearSunnies = true;

    [SerializeField]
    private AnimationClip[] interactAnims;

    [SerializeField]
    private AudioClip[] interactAudioClips;

    private void Awake()
    {
        animator = GetComponent<Animator>();
            
        startX = transform.position.x;
        // The walk range is fixed at Awake: a startX of 5 with a limitX of 4 gives a range of 1 to
        // 9.
        minX = startX - limitX;
        maxX = startX + limitX;
    }

    private void OnEnable()
    {
        ConfigureSunglasses(wearSunnies);

        // Integer Random.Range(0, 100) yields 0 to 99, so values 71 to 99 (29%) start idle and the
        // rest start walking.
        if (Random.Range(0, 100) > 70)
        {
            StartIdle();
        }
        else
        {
            StartWalking();
        }
    }

    public void ConfigureSunglasses(bool show)
    {
        wearSunnies = show;

        if (sunnies != null)
        {
            sunnies.SetActive(wearSunnies);

            // Only direct children are checked: those with "eye" but not "brow" in their names are
            // hidden while the sunglasses show. Nothing changes when sunnies is unassigned.
            foreach (Transform child in transform)
            {
                if (child.name.Contains("eye") && !child.name.Contains("brow"))
                {
                    child.gameObject.SetActive(!wearSunnies);
                }
            }
        }
    }

    private void Update()
    {
        if (isWalking)
        {
            if (!forceIdle)
            {
                walkTime -= Time.deltaTime;

                transform.position = new Vector3(transform.position.x + walkDirection * Time.deltaTime * walkSpeed, transform.position.y, transform.position.z);

                // Passing either bound or running out of walk time clamps x back into range and
                // switches to idle.
                if (transform.position.x < minX || transform.position.x > maxX || walkTime <= 0f)
                {
                    transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), transform.position.y, transform.position.z);
                    StartIdle();
                }
            }
        }
    }

    private void StartIdle()
    {
        isWalking = false;
        animator.SetTrigger("Idle");
        StartCoroutine(StartWalkingTimer());

        Hashtable turnHash = new Hashtable();

        // Idle turns the model to 180 degrees about y, or to 0 when flipDir is set.
        if (flipDir)
        {
            turnHash.Add("rotation", new Vector3(0f, 0f, 0f));
        }
        else
        {
            turnHash.Add("rotation", new Vector3(0f, 180f, 0f));
        }

        turnHash.Add("time", 0.3f);
        turnHash.Add("easetype", "easeInOutSine");
        iTween.RotateTo(gameObject, turnHash);
    }

    private IEnumerator StartWalkingTimer()
    {
        yield return new WaitForSeconds(Random.Range(minIdleTime, maxIdleTime));

        // The walk is skipped if an interaction started during the pause; InteractIE restarts
        // walking itself.
        if (!dancing)
        {
            StartWalking();
        }
    }

    private void StartWalking()
    {
        if (forceIdle)
        {
            return;
        }

        animator.SetTrigger("WalkStart");

        // Within 3 units of an edge the character walks away from it; otherwise a roll of 51 to 99
        // (49%) walks right and 0 to 50 walks left.
        if (maxX - transform.position.x < 3f)
        {
            walkDirection = -1;
        }
        else if (transform.position.x - minX < 3f)
        {
            walkDirection = 1;
        }
        else
        {
            if (Random.Range(0, 100) > 50)
            {
                walkDirection = 1;
            }
            else
            {
                walkDirection = -1;
            }
        }

        walkTime = Random.Range(minWalkTime, maxWalkTime);
        isWalking = true;

        // 270 degrees is used for walking toward +x and 90 for -x; flipDir swaps the two.
        Vector3 rotateDirection = new Vector3(0f, 270f, 0f);

        if (walkDirection == -1)
        {
            rotateDirection = new Vector3(0f, 90f, 0f);
        }

        if (flipDir)
        {
            rotateDirection = new Vector3(0f, 90f, 0f);

            if (walkDirection == -1)
            {
                rotateDirection = new Vector3(0f, 270f, 0f);
            }
        }

        Hashtable turnHash = new Hashtable();
        turnHash.Add("rotation", rotateDirection);
        turnHash.Add("time", 0.3f);
        turnHash.Add("easetype", "easeInOutSine");
        iTween.RotateTo(gameObject, turnHash);
    }

    public float Interact(bool walk = true)
    {
        // forceIdle is updated even while a dance is running, so Interact(false) still stops later
        // walks.
        forceIdle = !walk;
        animator.SetBool("ForceIdle", forceIdle);

        if (dancing)
        {
            return 0f;
        }

        dancing = true;
        isWalking = false;
        // The integer range gives 0 to 2, which picks one of the first three interactAnims
        // entries.
        int intAnim = Random.Range(0, 3);

        StartCoroutine(InteractIE(intAnim, walk));

        // Returns 0.4 seconds plus the chosen clip's length, or 0 if a dance was already running.
        return 0.4f + interactAnims[intAnim].length;
    }

    private IEnumerator InteractIE(int interact, bool walk)
    {
        Hashtable rotateShopkin = new Hashtable();
        if (flipDir)
        {
            rotateShopkin.Add("rotation", new Vector3(0f, 0f, 0f));
        }
        else
        {
            rotateShopkin.Add("rotation", new Vector3(0f, 180f, 0f));
        }
        rotateShopkin.Add("time", 0.3f);
        rotateShopkin.Add("easetype", "easeInOutSine");
        iTween.RotateTo(gameObject, rotateShopkin);

        yield return new WaitForSeconds(0.3f);

        animator.SetInteger("InteractRandom", interact);
        animator.SetTrigger("Interact");

        TorvaRa.MKAudioManager.Play(interactAudioClips[Random.Range(0, interactAudioClips.Length)]);

        if (interactAnims[animator.GetInteger("InteractRandom")] != null)
        {
            yield return new WaitForSeconds(interactAnims[animator.GetInteger("InteractRandom")].length);
        }

        // After the turn, the clip and this half-second wait, walking resumes only if walk was
        // true. dancing is cleared last, so the idle timer cannot start a walk any sooner.
        yield return new WaitForSeconds(0.5f);

        if (walk)
        {
            StartWalking();
        }

        dancing = false;
    }
}
