/*
 * Drives an on-screen hand pointer for tutorials: iTween scale and move tweens built from
 * hashtables show, move and hide it, and coroutines chain these into press, drag, loop and click
 * gestures. Awake parents the tutorial camera to the main camera and copies its position, rotation
 * and field of view so the hand lines up with the scene. Gesture coroutines and the delayed
 * particle start are kept in a list, so Hide and InstantHide can stop them. Hide's default
 * callback calls OnHideComplete on this object, which invokes the delegate set with
 * AnimationCompleted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialHand : MonoBehaviour 
{
    public delegate void OnCompleteDelegate();
	
	/// <summary>
	/// Taken from Camera.main in Awake, so a main camera must exist when this component awakes.
	/// </summary>
	Camera mainCamera;

    [SerializeField] private Camera tutorialCamera;
    [SerializeField] private Material handMaterial;
    [SerializeField] private Material handPressMaterial;
    [SerializeField] private ParticleSystem particles;

	/// <summary>
	/// Coroutines started by the drag and click helpers and the PressDown particle delay are
	/// tracked, so a hide can stop them.
	/// </summary>
	private List<Coroutine> coroutines;

	/// <summary>
	/// Position passed to the last Show; Reset moves the hand back there.
	/// </summary>
	private Vector3 lastStartPos;
	/// <summary>
	/// Scale the hand grows to in Show; read from the transform in Awake and replaced by Scale.
	/// </summary>
	private Vector3 initialScale;

    private Renderer renderer;

	/// <summary>
	/// Invoked by OnHideComplete when set; only the last delegate given to AnimationCompleted is
	/// kept.
	/// </summary>
	private OnCompleteDelegate OnComplete;
    /// <summary>
    /// Keys of the iTween argument hashtables built below.
    /// </summary>
    public const string SCALE = "scale";
    public const string POSITION = "position";
    public const string EASE_TYPE = "easeType";
    public const string TIME = "time";
    public const string ON_COMPLETE = "oncomplete";
    public const string ON_COMPLETE_TARGET = "oncompletetarget";
	public const string PATH = "path";

    public const float SCALE_DURATION = 0.6f;
    public const float MOVE_DURATION = 1f;
	public const float UNCLICK_DURATION = 0.5f;
    
    /// <summary>
    /// Half the world-space mesh width, set in Start; until then, positions are not offset.
    /// </summary>
    float fingerOffsetAmount = 0.0f;    // size of hand asset

	void Awake()
	{
		coroutines = new List<Coroutine>();

		HideParticles();

		initialScale = transform.localScale;
		
		//We copy over the camera settings from the main camera so that the hand lines up correctly.
		mainCamera = Camera.main;
		
		// Parenting keeps the tutorial camera following the main camera after this one-time copy.
		tutorialCamera.transform.parent = mainCamera.transform;
		tutorialCamera.transform.position = mainCamera.transform.position;
		tutorialCamera.transform.rotation = mainCamera.transform.rotation;
		tutorialCamera.fieldOfView = mainCamera.fieldOfView;

        renderer = gameObject.GetComponent<Renderer>();
        // The hand stays hidden until Show enables it.
        renderer.enabled = false;
    }

    void Start()
    {
        // MeshRenderer bounds are in world space, so this already includes the scale set in the
        // scene.
        fingerOffsetAmount = GetComponent<MeshRenderer>().bounds.size.x / 2;
    }

	/// <summary>
	/// Hides MonoBehaviour.StopAllCoroutines by name and stops only the tracked coroutines;
	/// finished ones stay in the list until this clears it.
	/// </summary>
	void StopAllCoroutines()
	{
        foreach (Coroutine coroutine in coroutines)
        {
            StopCoroutine(coroutine);
        }

		coroutines.Clear();
    }

	public void Scale(float scale)
	{
        gameObject.transform.localScale = new Vector3(scale, scale, 1);
        initialScale = transform.localScale;

        // Multiplies the current particle start size, so repeated calls compound, while the hand
        // scale is simply replaced.
        particles.startSize *= scale;
    }

    Vector3 GetOffsetPosition(Vector3 position)
    {
        // Moves the hand right and down by the offset, e.g. offset 1 turns (3,2,0) into (4,1,0).
        return position + new Vector3(fingerOffsetAmount, -fingerOffsetAmount, 0);
    }

    public void Show(Vector3 startPosition, GameObject onCompleteTarget = null, string onCompleteMethod = "")
	{
        HideParticles();

		lastStartPos = startPosition;
        transform.position = GetOffsetPosition(startPosition);
		// Starts at zero scale so the tween grows the hand to initialScale over 0.6 s.
		transform.localScale = Vector3.zero;
		renderer.enabled = true;

        Hashtable ht = new Hashtable();
        ht.Add(SCALE, initialScale);
        ht.Add(EASE_TYPE, iTween.EaseType.easeInOutBack);
        ht.Add(TIME, SCALE_DURATION);
        // A callback is attached only when both a target and a non-empty method name are given;
        // Move and Reset follow the same rule.
        if (onCompleteTarget != null && onCompleteMethod != null && !onCompleteMethod.Equals(string.Empty))
        {
            ht.Add(ON_COMPLETE, onCompleteMethod);
            ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
        }
        iTween.ScaleTo(gameObject, ht);
	}
	
	public void Hide(GameObject onCompleteTarget = null, string onCompleteMethod = "OnHideComplete")
	{
        // Stops any running tween on the hand so a move or scale in progress does not fight the
        // shrink.
        iTween.Stop(gameObject);
		StopAllCoroutines();
		
        Hashtable ht = new Hashtable();
        ht.Add(SCALE, Vector3.zero);
        ht.Add(EASE_TYPE, iTween.EaseType.easeOutBack);
        ht.Add(TIME, SCALE_DURATION);
		// With the default name, the callback always goes to this object's OnHideComplete and any
		// onCompleteTarget is ignored; another name needs a target to be attached.
		if(onCompleteMethod.Equals("OnHideComplete"))
		{
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, gameObject);
		}
        else if (onCompleteTarget != null && onCompleteMethod != null && !onCompleteMethod.Equals(string.Empty))
        {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
        }
        iTween.ScaleTo(gameObject, ht);
        HideParticles();
    }

    public void InstantHide()
    {
        iTween.Stop(gameObject);
        StopAllCoroutines();
        HideParticles();
        // Skips the tween, so the hand vanishes at once and OnComplete is not called.
        gameObject.transform.localScale = Vector3.zero;
    }

    void OnHideComplete()
	{
		if(OnComplete != null)
		{
		    OnComplete();
        }
	}
	
	public void PressDown()
	{
        renderer.sharedMaterial = handPressMaterial;
        // Particles appear 0.3 s after the press; the coroutine is tracked so a hide can stop it
        // first.
        coroutines.Add(StartCoroutine(ShowParticles(0.3f)));
	}
    
	public void Move(Vector3 targetPosition, float time = MOVE_DURATION, GameObject onCompleteTarget = null, string onCompleteMethod = "")
    {
        Hashtable ht = new Hashtable();
        ht.Add(POSITION, GetOffsetPosition(targetPosition));
        ht.Add(TIME, time);
        ht.Add(EASE_TYPE, iTween.EaseType.easeInOutQuart);
        if (onCompleteTarget != null && onCompleteMethod != null && !onCompleteMethod.Equals(string.Empty))
        {
            ht.Add(ON_COMPLETE, onCompleteMethod);
            ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
        }
        iTween.MoveTo(gameObject, ht);
    }

    public void Release()
    {
        renderer.sharedMaterial = handMaterial;
        HideParticles();
    }

	public void Reset(GameObject onCompleteTarget = null, string onCompleteMethod = "")
	{
        // The renderer is turned off before the move, so the hand returns invisibly.
        renderer.enabled = false;
        HideParticles();

        Hashtable ht = new Hashtable();
        ht.Add(POSITION, GetOffsetPosition(lastStartPos));
        ht.Add(TIME, MOVE_DURATION);
        ht.Add(EASE_TYPE, iTween.EaseType.easeInOutQuart);
        if (onCompleteTarget != null && onCompleteMethod != null && !onCompleteMethod.Equals(string.Empty))
        {
            ht.Add(ON_COMPLETE, onCompleteMethod);
            ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
        }
        iTween.MoveTo(gameObject, ht);
    }

    IEnumerator ShowParticles(float delay)
    {
        yield return new WaitForSeconds(delay);

        particles.gameObject.SetActive(true);
        particles.enableEmission = true;
    }

    void HideParticles()
    {
        particles.gameObject.SetActive(false);
		particles.enableEmission = false;
    }

    public void AnimationCompleted(OnCompleteDelegate completion)
    {
		OnComplete = completion;
    }
	
	public void DragHandBetweenPoints(Vector3 startPosition, Vector3 endPosition, float dragTime)
	{
        coroutines.Add(StartCoroutine(DragHandBetweenPointsIE(startPosition, endPosition, dragTime)));
	}

    public void DragHandBetweenPoints(Vector3[] positions, float dragTime)
    {
        coroutines.Add(StartCoroutine(DragHandBetweenPointsIE(positions, dragTime)));
    }

	public void DragInCircle(Vector3 startPosition, float circleTime, float radius)
	{
        coroutines.Add(StartCoroutine(DragInCircleIE(startPosition, circleTime, radius)));
	}

    public void ClickFinger(Vector3 startPosition)
    {
        coroutines.Add(StartCoroutine(ClickFingerIE(startPosition)));
    }

    public void ClickFingerFast(Vector3 startPosition)
    {
        coroutines.Add(StartCoroutine(ClickFingerFastIE(startPosition)));
    }

	IEnumerator DragHandBetweenPointsIE(Vector3 startPosition, Vector3 endPosition, float dragTime)
	{
		Show(startPosition);
		yield return new WaitForSeconds(SCALE_DURATION);
		PressDown();
        // The move uses the default MOVE_DURATION of 1 s, whatever dragTime is, because dragTime
        // only sets the wait before release; e.g. dragTime 1 gives 0.6 + 1 + 0.5 = 2.1 s before
        // Hide.
        Move(endPosition);
		yield return new WaitForSeconds(dragTime);
		Release();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		Hide();        
	}

    IEnumerator DragHandBetweenPointsIE(Vector3[] positions, float dragTime)
    {
        // positions needs at least one entry; with exactly one, the hand only presses and
        // releases.
        Show(positions[0]);
        yield return new WaitForSeconds(SCALE_DURATION + UNCLICK_DURATION);
        PressDown();
        yield return new WaitForSeconds(UNCLICK_DURATION);

        for (int i = 1; i < positions.Length; ++i)
        {
            Move(positions[i], dragTime);
            // Each segment gets 0.2 s extra, e.g. 3 positions with dragTime 0.5 wait 2 × 0.7 = 1.4
            // s.
            yield return new WaitForSeconds(dragTime + 0.2f);
        }
        Release();
        yield return new WaitForSeconds(UNCLICK_DURATION);
        Hide();
    }

	IEnumerator DragInCircleIE(Vector3 startPosition, float circleTime, float radius)
	{
		Show(startPosition);
		yield return new WaitForSeconds(SCALE_DURATION);
		
		PressDown();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		// Nine points trace the same loop twice: start, right by radius and up a quarter radius,
		// straight up half a radius, left by radius and up a quarter, back to start; radius 4
		// gives offsets (4,1), (0,2), (-4,1).
		Vector3[] path = new Vector3[] {
			GetOffsetPosition(startPosition),
			GetOffsetPosition(startPosition) + new Vector3(radius, radius/4, 0),
			GetOffsetPosition(startPosition) + new Vector3(0, radius/2, 0),
			GetOffsetPosition(startPosition) + new Vector3(-radius, radius/4, 0),
			GetOffsetPosition(startPosition),
			GetOffsetPosition(startPosition) + new Vector3(radius, radius/4, 0),
			GetOffsetPosition(startPosition) + new Vector3(0, radius/2, 0),
			GetOffsetPosition(startPosition) + new Vector3(-radius, radius/4, 0),
			GetOffsetPosition(startPosition)
		};
		
		Hashtable ht = new Hashtable();
		ht.Add (POSITION, GetOffsetPosition(startPosition));
		// The path holds two loops, so it runs for twice circleTime at constant speed.
		ht.Add (TIME, circleTime * 2);
		ht.Add (EASE_TYPE, iTween.EaseType.linear);
		ht.Add (PATH, path);
		iTween.MoveTo (gameObject, ht);
		
		yield return new WaitForSeconds(circleTime * 2);
		
		Release();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		Hide();
	}

    IEnumerator ClickFingerIE(Vector3 startPosition)
    {
        Show(startPosition);
        // Waits the full 1 s move time after the 0.6 s grow, whereas ClickFingerFastIE waits only
        // the grow time.
        yield return new WaitForSeconds(MOVE_DURATION);
        PressDown();
        yield return new WaitForSeconds(UNCLICK_DURATION);
        Release();
        yield return new WaitForSeconds(MOVE_DURATION);
        Hide();
    }

    IEnumerator ClickFingerFastIE(Vector3 startPosition)
    {
        Show(startPosition);
        yield return new WaitForSeconds(SCALE_DURATION);
        PressDown();
        yield return new WaitForSeconds(UNCLICK_DURATION);
        Release();
        yield return new WaitForSeconds(SCALE_DURATION);
        Hide();
    }
}
