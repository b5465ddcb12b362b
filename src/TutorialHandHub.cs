using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Animated tutorial hand built on iTween tweens and a tracked list of coroutines, so that hiding
/// can stop every running gesture.
/// </summary>
public class TutorialHandHub : MonoBehaviour {

	public delegate void OnCompleteDelegate();

	// constants
	public const string SCALE = "scale";
	public const string POSITION = "position";
	public const string EASE_TYPE = "easeType";
	public const string TIME = "time";
	public const string ON_COMPLETE = "oncomplete";
	public const string ON_COMPLETE_TARGET = "oncompletetarget";
	public const string PATH = "path";
	public const float SCALE_DURATION = 0.6f;
	public const float MOVE_DURATION = 1.0f;
	public const float UNCLICK_DURATION = 0.5f;
	
    [SerializeField]
    private Camera uiCamera;

    [SerializeField]
    private Camera tutorialCamera;

    [SerializeField]
	private Material handMaterial;
	
    [SerializeField]
	private Material handPressMaterial;

	/// <summary>
	/// While enabled, Update clicks the finger in place every 1.5 seconds, on top of any gesture
	/// that is running.
	/// </summary>
	private float clickTime = 1.5f;
	private float clickTimer = 0.0f;

	private List<Coroutine> coroutines;
	private Vector3 lastStartPos;
	private Vector3 initialScale;
	private Renderer renderer;
	private OnCompleteDelegate OnComplete;
	private float fingerOffsetAmount;

	void Awake() {
		coroutines = new List<Coroutine>();
		// The scene's scale is stored before Start sets the scale to zero; Show grows the hand
		// back to this value.
		initialScale = transform.localScale;

        //set the tutorial camera to match the ui camera 
		if(tutorialCamera != null && uiCamera != null)
		{
			tutorialCamera.transform.parent = uiCamera.transform;
			tutorialCamera.transform.position = uiCamera.transform.position;
			tutorialCamera.transform.rotation = uiCamera.transform.rotation;

			tutorialCamera.fieldOfView = uiCamera.fieldOfView;
		}

		// Half the mesh width. GetOffsetPosition shifts right by half of this and down by the full
		// amount, so the fingertip rather than the centre lands on the target. A width of 2 gives
		// an offset of (0.5, -1).
		fingerOffsetAmount = GetComponent<MeshRenderer>().bounds.size.x/2.0f;
		
		renderer = gameObject.GetComponent<Renderer>();
		renderer.enabled = false;
	}


	void Start() {
		Singleton<MasterController>.Instance.OnStartSceneLoad += InstantHide;

		transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() {
		if(Singleton<MasterController>.Instance != null) 
		{
			Singleton<MasterController>.Instance.OnStartSceneLoad -= InstantHide;
		}
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	void Update() {
		if (clickTimer < clickTime) {
			clickTimer += Time.deltaTime;
		} else {
			clickTimer = 0f;
			ClickFinger();
		}
	}
	
	/// <summary>
	/// Stops all coroutines.
	/// </summary>
	void StopAllCoroutines() {
		foreach (var coroutine in coroutines) {
			StopCoroutine(coroutine);
		}
		
		coroutines.Clear();
	}
	
	/// <summary>
	/// Scale the hand to the specified value.
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void Scale(float scale) {
		gameObject.transform.localScale = new Vector3(scale, scale, 1f);
		// A later Show animates to this new scale instead of the one captured in Awake.
		initialScale = transform.localScale;
	}
	
	/// <summary>
	/// Offset the position of the hand to match where its finger really is.
	/// </summary>
	/// <returns>The offset position.</returns>
	/// <param name="position">Position.</param>
	Vector3 GetOffsetPosition(Vector3 position) {
		return position + new Vector3(fingerOffsetAmount/2.0f, -fingerOffsetAmount, 0f);
	}
	
	/// <summary>
	/// Show the click hand at the specified location.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="onCompleteTarget">On complete target.</param>
	/// <param name="onCompleteMethod">On complete method.</param>
	public void Show(Vector3 startPosition, GameObject onCompleteTarget = null, string onCompleteMethod = "") {
		
		lastStartPos = startPosition;

		transform.position = GetOffsetPosition(startPosition);
		// Starting from zero lets the easeInOutBack tween pop the hand in.
		transform.localScale = Vector3.zero;
		
		renderer.enabled = true;
		
		var ht = new Hashtable();
		ht.Add(SCALE, initialScale);
		ht.Add(EASE_TYPE, iTween.EaseType.easeInOutBack);
		ht.Add(TIME, SCALE_DURATION);

		// Completion is wired only when both a target and a method name are given, because iTween
		// needs a method name and the object to send it to.
		if (onCompleteTarget != null && onCompleteMethod != null && onCompleteMethod != string.Empty) {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
		}

		iTween.ScaleTo(gameObject, ht);
	}

	
	/// <summary>
	/// Hide the hand animating exit.
	/// </summary>
	/// <param name="onCompleteTarget">On complete target.</param>
	/// <param name="onCompleteMethod">On complete method.</param>
	public void Hide(GameObject onCompleteTarget = null, string onCompleteMethod = "OnHideComplete") {
		iTween.Stop(gameObject);
		StopAllCoroutines();
		
		var ht = new Hashtable();
		ht.Add(SCALE, Vector3.zero);
		ht.Add(EASE_TYPE, iTween.EaseType.easeOutBack);
		ht.Add(TIME, SCALE_DURATION);

		// With the default name the callback goes to this object, so OnHideComplete can call the
		// delegate set through AnimationCompleted; any other target is ignored then.
		if (onCompleteMethod.Equals("OnHideComplete")) {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, gameObject);
		} else if (onCompleteTarget != null && onCompleteMethod != null && onCompleteMethod != string.Empty) {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
		}

		iTween.ScaleTo(gameObject, ht);
	}

	/// <summary>
	/// Hide the hand immediately.
	/// </summary>
	public void InstantHide() {
		iTween.Stop(gameObject);
		StopAllCoroutines();
		
		gameObject.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Called when hide animation is complete.
	/// </summary>
	void OnHideComplete() {
		if (OnComplete != null) {
			OnComplete();
		}
	}
	
	/// <summary>
	/// Press the click (finger down).
	/// </summary>
	public void PressDown() {
		renderer.sharedMaterial = handPressMaterial;
	}

	/// <summary>
	/// Move the hand to the specified location.
	/// </summary>
	/// <param name="targetPosition">Target position.</param>
	/// <param name="time">Time.</param>
	/// <param name="onCompleteTarget">On complete target.</param>
	/// <param name="onCompleteMethod">On complete method.</param>
	public void Move(Vector3 targetPosition, float time = MOVE_DURATION, GameObject onCompleteTarget = null, string onCompleteMethod = "") {

		var ht = new Hashtable();
		ht.Add(POSITION, GetOffsetPosition(targetPosition));
		ht.Add(TIME, time);
		ht.Add(EASE_TYPE, iTween.EaseType.easeInOutQuart);
		
		if (onCompleteTarget != null && onCompleteMethod != null && onCompleteMethod != string.Empty) {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
		}
		
		iTween.MoveTo(gameObject, ht);
	}
	
	/// <summary>
	/// Release (finger up).
	/// </summary>
	public void Release() {
		renderer.sharedMaterial = handMaterial;
	}

	/// <summary>
	/// Reset the hand. Fade out and move to the last start position.
	/// </summary>
	/// <param name="onCompleteTarget">On complete target.</param>
	/// <param name="onCompleteMethod">On complete method.</param>
	public void Reset(GameObject onCompleteTarget = null, string onCompleteMethod = "") {
		
		// The renderer is turned off, so the move back to the last start position happens out of
		// sight.
		renderer.enabled = false;
		
		var ht = new Hashtable();
		ht.Add(POSITION, GetOffsetPosition(lastStartPos));
		ht.Add(TIME, MOVE_DURATION);
		ht.Add(EASE_TYPE, iTween.EaseType.easeInOutQuart);
		
		if (onCompleteTarget != null && onCompleteMethod != null && onCompleteMethod != string.Empty) {
			ht.Add(ON_COMPLETE, onCompleteMethod);
			ht.Add(ON_COMPLETE_TARGET, onCompleteTarget);
		}
		
		iTween.MoveTo(gameObject, ht);
	}
	

	/// <summary>
	/// Provide a delegate for on complete animation
	/// </summary>
	/// <param name="completion">Completion Action for the animation.</param>
	public void AnimationCompleted(OnCompleteDelegate completion) {
		OnComplete = completion;
	}

	/// <summary>
	/// Drags the hand between two points.
	/// </summary>
	/// <param name="startPosition">Start position.</param>
	/// <param name="endPosition">End position.</param>
	/// <param name="dragTime">Drag time.</param>
	public void DragHandBetweenPoints(Vector3 startPosition, Vector3 endPosition, float dragTime) {
		coroutines.Add( StartCoroutine(DragHandBetweenPointsIE(startPosition, endPosition, dragTime)) );
	}


	/// <summary>
	/// Drags the hand between several points.
	/// </summary>
	/// <param name="positions">Array of Vector3 positions.</param>
	/// <param name="dragTime">Drag time.</param>
	public void DragHandBetweenPoints( Vector3[] positions, float dragTime) {
		coroutines.Add( StartCoroutine(DragHandBetweenPointsIE(positions, dragTime)) );
	}
	
	public void DragInCircle(Vector3 startPosition, float circleTime, float radius) {
		coroutines.Add( StartCoroutine(DragInCircleIE(startPosition, circleTime, radius)) );
	}

	/// <summary>
	/// Clicks the finger in place.
	/// </summary>
	public void ClickFinger() {
		// Each click is tracked so InstantHide and Hide can cancel a press that is halfway
		// through.
		coroutines.Add

			( StartCoroutine
			  	( ClickFingerIE
					(new Vector3
			  				( transform.position.x
			  				, transform.position.y
			  				, transform.position.z
							)
					)
				)
			);
	}


	/// <summary>
	/// Clicks the finger at the specified position very quickly.
	/// </summary>
	/// <param name="startPosition">Start position.</param>
	public void ClickFingerFast(Vector3 startPosition) {
		coroutines.Add( StartCoroutine(ClickFingerFastIE(startPosition)) );
	}

	/// <summary>
	/// Drags the hand between two points.
	/// </summary>
	/// <param name="startPosition">Start position.</param>
	/// <param name="endPosition">End position.</param>
	/// <param name="dragTime">Drag time.</param>
	IEnumerator DragHandBetweenPointsIE(Vector3 startPosition, Vector3 endPosition, float dragTime) {
		
		Show(startPosition);
		yield return new WaitForSeconds(SCALE_DURATION);
		
		PressDown();
		Move(endPosition);
		yield return new WaitForSeconds(dragTime);
		
		Release();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		Hide();
	}

	/// <summary>
	/// Drags the hand between several points.
	/// </summary>
	/// <param name="positions">Array of Vector3 positions.</param>
	/// <param name="dragTime">Drag time.</param>
	IEnumerator DragHandBetweenPointsIE(Vector3[] positions, float dragTime) {
		
		Show(positions[0]);
		// The extra 0.3 seconds lets the scale-in settle before the press.
		yield return new WaitForSeconds(SCALE_DURATION + 0.3f);
		
		PressDown();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		// Each leg is given 0.2 seconds beyond its tween time, so one move ends before the next
		// begins. Index 0 is the start point, so at least one position is required.
		for (int i = 1; i < positions.Length; ++i) {
			Move(positions[i], dragTime);
			yield return new WaitForSeconds(dragTime + 0.2f);
		}
		
		Release();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		Hide();
	}

	IEnumerator DragInCircleIE(Vector3 startPosition, float circleTime, float radius) {
		
		Show(startPosition);
		yield return new WaitForSeconds(SCALE_DURATION);
		
		PressDown();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		// Traces the arc one way and then the other, with both passes through the start point.
		// Each pass therefore takes about circleTime, which is why the tween and the wait use
		// circleTime * 2.
		var path = new Vector3[] {
			GetOffsetPosition(startPosition),

			// counter-clockwise
			GetOffsetPosition(startPosition) + new Vector3( radius,  radius / 4.0f, 0f), // right
			GetOffsetPosition(startPosition) + new Vector3( 0f,      radius / 2.0f, 0f), // top
			GetOffsetPosition(startPosition) + new Vector3(-radius,  radius / 4.0f, 0f), // left
			GetOffsetPosition(startPosition),
			
			// clockwise
			GetOffsetPosition(startPosition) + new Vector3( radius,  radius / 4.0f, 0f), // right
			GetOffsetPosition(startPosition) + new Vector3( 0f,      radius / 2.0f, 0f), // top
			GetOffsetPosition(startPosition) + new Vector3(-radius,  radius / 4.0f, 0f), // left
			GetOffsetPosition(startPosition)
		};
		
		var ht = new Hashtable();
		ht.Add(POSITION, GetOffsetPosition(startPosition));
		ht.Add(TIME, circleTime * 2.0f);
		ht.Add(EASE_TYPE, iTween.EaseType.linear);
		ht.Add(PATH, path);
		
		iTween.MoveTo(this.gameObject, ht);
		
		yield return new WaitForSeconds(circleTime * 2.0f);
		
		Release();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		Hide();
	}
	
	/// <summary>
	/// Clicks the finger in place.
	/// </summary>
	IEnumerator ClickFingerIE(Vector3 startPosition) {
		PressDown();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		Release();

	}

	/// <summary>
	/// Clicks the finger at the specified position very quickly.
	/// </summary>
	/// <param name="startPosition">Start position.</param>
	IEnumerator ClickFingerFastIE(Vector3 startPosition) {
		Show(startPosition);
		yield return new WaitForSeconds(SCALE_DURATION);
		
		PressDown();
		yield return new WaitForSeconds(UNCLICK_DURATION);
		
		Release();
		yield return new WaitForSeconds(SCALE_DURATION);
		
		Hide();
	}
}
