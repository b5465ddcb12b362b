/*
 * A touch-driven test scene for flinging an object with tunable speeds. While a finger is down,
 * this object's rigidbody is steered toward the finger with gravity off, and a spawned prefab copy
 * has its position set to follow it. Lifting the finger, or dragging more than 1.5 units from the
 * touch start, flings both. The fling speed is scaled by a slider and optionally snapped to fixed
 * speed bands, and the flung copy removes itself. A fresh copy is spawned half a second after each
 * fling or value change, and only one spawn is ever pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallFling : MonoBehaviour
{
    [SerializeField]
    private GameObject realObralioPrefab;

	[SerializeField]
	private Slider speedSlider;

	[SerializeField]
	private Slider multiplierSlider;

	[SerializeField]
	private Text speedValue;

	[SerializeField]
	private Text velocityValue;

	[SerializeField]
	private Text multiplierValue;

	[SerializeField]
	private Text consistencyText;

	/// <summary>
	/// Gates Moved handling: it is cleared on Began and set again by TouchEnded, so moves after an
	/// automatic fling are ignored until the next touch.
	/// </summary>
	private bool touchEnded = true;

	/// <summary>
	/// The spawned prefab instance that gets flung; it is replaced by Spawn after each fling.
	/// </summary>
	private Rigidbody currentObralio;
	/// <summary>
	/// This object's own body, which follows the finger and whose velocity at release becomes the
	/// fling velocity.
	/// </summary>
	private Rigidbody rigidbody;
	private Vector3 startPos;

	private Vector3 startTouchPos;

	private Coroutine spawnRoutine;

	/// <summary>
	/// 0 passes speeds through unchanged; 1 to 3 select the snapping bands in ConsistentValue.
	/// </summary>
	private int consistencyType = 0;

	void Awake()
	{
		// Scales the global gravity shared by every rigidbody in the scene, so flung objects fall
		// three times as fast.
		Physics.gravity = Physics.gravity * 3.0f;
		rigidbody = GetComponent<Rigidbody> ();
		startPos = transform.position;
		currentObralio = Instantiate(realObralioPrefab, startPos, transform.rotation).GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		multiplierValue.text = "Velocity Multiplier: " + multiplierSlider.value;
		speedValue.text = "Follow Speed: " + (speedSlider.value * 100);

        // ignore mouse on UI hits
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
            return;
        }

        if (InputHelper.GetTouches().Count > 0)
		{
			// The depth passed is the camera's distance to the z = 0 plane, so for a camera
			// looking along +z the touch maps onto that plane.
			Vector3 endPos = Camera.main.ScreenToWorldPoint(new Vector3(InputHelper.GetTouches()[0].position.x, InputHelper.GetTouches()[0].position.y, -Camera.main.transform.position.z));

			if (InputHelper.GetTouches()[0].phase == TouchPhase.Began)
			{
				if (currentObralio == null)
					return;

				touchEnded = false;

                // reset position for flinging
				startTouchPos = endPos;
                transform.position = endPos;

                rigidbody.useGravity = false;
				rigidbody.velocity = Vector3.zero;

				// Gravity stays off while following so the body moves only where the finger pulls
				// it.
				currentObralio.useGravity = false;

            }
            if (InputHelper.GetTouches()[0].phase == TouchPhase.Moved || InputHelper.GetTouches()[0].phase == TouchPhase.Stationary)
			{
				if (touchEnded)
					return;

				// Dragging past 1.5 world units from where the touch began releases the fling
				// without waiting for the finger to lift.
				if (Vector3.Distance(endPos, startTouchPos) > 1.5f)
				{
					TouchEnded();
				}
				else
				{
					Vector3 beforeVelocity = endPos - transform.position;
					// Velocity is proportional to the gap to the finger, so the body closes in
					// quickly when far and slowly when near. Example: a gap of 0.1 with the slider
					// at 0.2 gives a speed of 0.1 × 0.2 × 100 = 2 units per second.
					rigidbody.velocity = beforeVelocity * speedSlider.value * 100f;

					// follow rigidbody
					currentObralio.position = rigidbody.transform.position;
				}
            }

            if (InputHelper.GetTouches()[0].phase == TouchPhase.Ended && !touchEnded)
			{
				TouchEnded();
			}
		}
	}
	
	void TouchEnded()
	{
		// The follow velocity at release, scaled by the multiplier slider, is the raw fling
		// velocity.
		Vector3 beforeVelocity = rigidbody.velocity * multiplierSlider.value;
		// A zero velocity normalizes to zero, so a release with no movement gives no fling even
		// when a band returns a nonzero speed.
		Vector3 direction = beforeVelocity.normalized;
		Vector3 finalVelocity = direction * ConsistentValue(beforeVelocity.magnitude);

		// Shows the raw speed followed by the snapped speed in brackets.
		velocityValue.text = "" + beforeVelocity.magnitude + " (" + finalVelocity.magnitude + ")";

		currentObralio.velocity = finalVelocity;
		rigidbody.velocity = finalVelocity;

		currentObralio.GetComponent<TestObralio> ().Flung();

		rigidbody.useGravity = true;
		currentObralio.useGravity = true;

		// Stops any pending spawn first, so two copies are never spawned from overlapping timers.
		if (spawnRoutine != null)
			StopCoroutine (spawnRoutine);

		spawnRoutine = StartCoroutine (Spawn());

		touchEnded = true;
	}

	/// <summary>
	/// Maps a speed onto fixed bands so that similar flicks give identical flings. Example: with
	/// mode 1, 9.3 falls in the band above 8 and becomes 9. Mode 2 turns the same speed into 10.5
	/// and mode 3 into 10. Mode 0 returns it unchanged.
	/// </summary>
	private float ConsistentValue(float value)
	{
		if (consistencyType == 1) 
		{
			if (value > 12.0f)
				return 13.0f;
			else if (value > 10.0f)
				return 11.0f;
			else if (value > 8.0f)
				return 9.0f;
			else if (value > 6.0f)
				return 7.0f;
			else if (value > 4.0f)
				return 5.0f;
			else if (value > 2.0f)
				return 3.0f;
			else
				return 1.0f;
		} 
		else if (consistencyType == 2) 
		{
			if (value > 12.0f)
				return 13.5f;
			else if (value > 9.0f)
				return 10.5f;
			else if (value > 6.0f)
				return 7.5f;
			else if (value > 3.0f)
				return 4.5f;
			else
				return 1.5f;
		} 
		else if (consistencyType == 3) 
		{
			if (value > 12.0f)
				return 14.0f;
			else if (value > 8.0f)
				return 10.0f;
			else if (value > 4.0f)
				return 6.0f;
			else
				return 2.0f;
		} 
		else
			return value;
	}

	public void SwapMode()
	{
		// Cycles the mode 0, 1, 2, 3, then back to 0.
		if (consistencyType < 3) 
		{
			consistencyType++;
		} 
		else 
		{
			consistencyType = 0;
		}

		consistencyText.text = "Mode: " + GetNameForMode ();
	}

	private string GetNameForMode()
	{
		if (consistencyType == 1) 
		{
			return "2 gap";
		} 
		else if (consistencyType == 2) 
		{
			return "3 gap";
		} 
		else if (consistencyType == 3) 
		{
			return "4 gap";
		} 
		else 
		{
			return "None";
		}
	}

	/// <summary>
	/// Discards the current copy and schedules a fresh one half a second later.
	/// </summary>
	public void ValueChanged()
	{
		if (currentObralio != null)
			Destroy (currentObralio.gameObject);

		if (spawnRoutine != null)
			StopCoroutine (spawnRoutine);

		spawnRoutine = StartCoroutine (Spawn());
	}

	IEnumerator Spawn()
	{
		yield return new WaitForSeconds (0.5f);

		currentObralio = Instantiate(realObralioPrefab, startPos, transform.rotation).GetComponent<Rigidbody>();
	}
}
