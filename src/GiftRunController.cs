using Callarix;
using UnityEngine;
public class GiftRunController : Callarix.GameController
{

    private bool autoWalking;

    [Header("Game Constants")]
    [SerializeField]
    private float breakSpeed;

    [SerializeField]
    private AudioClip failSound;
    [SerializeField]
    private GiftRun.GiftStack giftStack;
    private bool handRight = false;

    private bool left = false;

    public UnityEngine.Events.UnityEvent OnScreenLeftTouch;

    public UnityEngine.Events.UnityEvent OnScreenRightTouch;

    [SerializeField]
    private AudioClip perfectSound;

    private float perfectTime = 0;

    [SerializeField]
    private GiftRun.Character player;

    [SerializeField]
    private Animator playerAnimator;

    [SerializeField]
    private int smoothingSamples;

    [SerializeField]
    private AnimationCurve speedCurve;


    [Header("Game References")]
    [SerializeField]
    private Transform startPos;
    private float startTime;

    [SerializeField]
    private float stepLength;

    [SerializeField]
    private float stepTime;

    [SerializeField]
    private float targetStepSpeed;
    private float timeSinceLastTouch;
    [SerializeField]
    private float explosionForce = 2f;

    [SerializeField]
    private float perfectTolerance = 0.025f;

    public static GiftRunController Instance
    {
        get { return Singleton<Callarix.GameController>.Instance as GiftRunController; }
    }

    /// <summary>
    /// The amount of time it takes for the character to step(1 foot).
    /// </summary>
    /// <value>The step time.</value>
    public float StepTime
    {
        get { return stepTime; }
    }

    /// <summary>
    /// The speed the character should be walking.
    /// </summary>
    /// <value>The target step speed.</value>
    public float TargetStepSpeed
    {
        get { return targetStepSpeed; }
    }

    /// <summary>
    /// Returns the start position.
    /// </summary>
    /// <value>The start position.</value>
    public Vector3 StartPos
    {
        get { return startPos.position; }
    }

    /// <summary>
    /// The length of a step.
    /// </summary>
    /// <value>The length of the step.</value>
    public float StepLength
    {
        get { return stepLength; }
    }


    public void ScreenLeftTouch()
    {
        OnScreenLeftTouch.Invoke();
    }


    public void ScreenRightTouch()
    {
        OnScreenRightTouch.Invoke();
    }

    /// <summary>
    /// Called when character reach the end zone.
    /// </summary>
    public void ReachedEndZone()
    {
        // Only the first of finishing or dropping a gift ends the run; later calls return here.
        if (!gameRunning) return;
        // One point is taken off for each whole second of the run, so runs over 100 s score below
        // zero.
        score = 100 - (int)(Time.time - startTime);

        playerAnimator.SetTrigger("Success");
        giftStack.Break(false);
        OnTimeUp();
    }


    protected override void OnTimeUp()
    {
        TorvaRa.MKAudioManager.StopSounds();
        TorvaRa.MKAudioManager.Play(timeUpSound);
        gameRunning = false;
        // OnGameOver runs 3 seconds later, by name through Invoke, so a rename would break it
        // silently.
        Invoke("OnGameOver", 3);
    }



    /// <summary>
    /// Called when a gift hits the ground; ends the run.
    /// </summary>
    public void GiftFell()
    {
        if (!gameRunning) return;

        playerAnimator.SetTrigger("Fail");
        OnTimeUp();
    }


    protected override void OnGameOver()
    {
        base.OnGameOver();
        Singleton<QuestController>.Instance.AddProgress(ObjectiveType.GiftRun_CompleteRun, Scenes.GiftRun, 1);
    }


    protected override void InitGame()
    {
        base.InitGame();
        // Time one step should take at just under break speed. With stepLength 1, breakSpeed 1.2,
        // targetStepSpeed 2, it is 1 / (1.2 × 0.98 × 2) ≈ 0.425 s.
        perfectTime = Mathf.Abs(stepLength) / (breakSpeed * .98f * targetStepSpeed);
        GiftRun.GiftRunUI.Instance.SetSpeed(stepTime);
        giftStack.BreakSpeed = breakSpeed;
        giftStack.ExplosionForce = explosionForce;
        player.SmoothingSamples = smoothingSamples;
    }


    protected override void StartGame()
    {
        base.StartGame();
        startTime = Time.time;
        GiftRun.GiftRunUI.Instance.StartSteps();
        // These listeners are added on each StartGame call, so starting twice would fire the UI
        // tap twice per touch.
        OnScreenLeftTouch.AddListener(OnLeftTouch);
        OnScreenRightTouch.AddListener(OnRightTouch);
    }

    /// <summary>
    /// Handles the left screen by player.
    /// </summary>

    public void OnLeftTouch()
    {
        GiftRun.GiftRunUI.Instance.Tap(true);
    }


    /// <summary>
    /// Handles the right screen by player.
    /// </summary>

    public void OnRightTouch()
    {
        GiftRun.GiftRunUI.Instance.Tap(false);
    }


    protected override void Update()
    {
        base.Update();
        // This keeps counting while the game is paused or stopped, so the first tap after resuming
        // can read as late.
        timeSinceLastTouch += Time.deltaTime;
        if (!IsGameRunning || Time.timeScale == 0) return;
        GiftRun.GiftRunUI.Instance.UpdateTime(Time.time - startTime);

        // Update the percentage of the speed the character is travelling at
        giftStack.SpeedFactor = player.CurrentStepSpeed / targetStepSpeed;

        // Set the walking state of the character
        playerAnimator.SetBool("Walking", giftStack.SpeedFactor > 0);
        // Set the speeds on the animation curve for debugging
        if (speedCurve.keys.Length < 200) speedCurve.AddKey(speedCurve.keys.Length, giftStack.SpeedFactor);
        else
        {
            for (var i = 0; i < speedCurve.keys.Length - 1; i++)
            {
                speedCurve.RemoveKey(i);
                if (i + 1 < speedCurve.keys.Length)
                {
                    speedCurve.AddKey(i, speedCurve.keys[i + 1].value);
                }
            }
            speedCurve.RemoveKey(speedCurve.keys.Length - 1);
            speedCurve.AddKey(speedCurve.keys.Length - 1, giftStack.SpeedFactor);
        }

        // Screen touching
        if (Input.GetMouseButtonDown(0))
        {
            var hit = false;
            if (Input.mousePosition.x < Screen.width / 2f) // Left Screen was tapped
            {
                // A hit only counts when the side differs from the last tap. A same-side tap still
                // fires the event but is not timed and does not reset the timer.
                if (!left) hit = true;
                ScreenLeftTouch();
                left = true;
            }

            else // Right Screen was tapped
            {
                if (left) hit = true;
                ScreenRightTouch();
                left = false;
            }
            if (!hit) return;
            // Within perfectTolerance of perfectTime is perfect, more than 0.05 s early is a miss,
            // and more than 0.1 s late asks for faster taps. Anything between gets no feedback.
            if (Mathf.Abs(perfectTime - timeSinceLastTouch) < perfectTolerance)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.GiftRun_PerfectTaps, Scenes.GiftRun, 1);
                TorvaRa.MKAudioManager.Play(perfectSound);
                GiftRun.GiftRunUI.Instance.HitPerfect(left);
            }

            else if (timeSinceLastTouch < perfectTime - 0.05f)
            {
                GiftRun.GiftRunUI.Instance.MissHit(left);
                TorvaRa.MKAudioManager.Play(failSound);
            }

            else if (timeSinceLastTouch > perfectTime + 0.1f)
            {
                GiftRun.GiftRunUI.Instance.FasterHit(left);
            }

            timeSinceLastTouch = 0;
        }
    }
}
