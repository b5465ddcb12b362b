/*
 * Drives one pooled Shopkin through its life. Initialize resets it, and a frame later a scripted
 * arcing jump carries it from the init move's source to its target; StartThrow then hands it to
 * physics. The first contact with an object whose name contains "Ground" parents it to the belt
 * and starts either a jump-off or a failed landing, and the bag is made to react. Update and the
 * jump-off coroutine raise disposeMe, and Dispose parks the object back at the initial position
 * with physics and flags reset.
 */
using System.Collections;
using UnityEngine;

namespace Callarix.SmallMart
{
	public class Shopkin : MonoBehaviour
	{
		private ObralioInitMove shopkinInitMove = null;
		
		[SerializeField] private Animator _animator = null;
		
		public Transform belt;
		
		private Rigidbody rigidbody;
		
		[HideInInspector] public bool disposeMe = false;
		[HideInInspector] public bool initialized = false;
		[HideInInspector] public bool jumpOffscreen = false;

		private float pos_y = -10f;
		private bool _isDisappointed = false;
		private float worldPointDepth = 0f;
		private Vector3 screen;
		private Vector3 buffer;
		private float pos_x;
		
		[SerializeField]
		private bool isCoin;
		private bool _isThrown = false;
		public bool IsThrown
		{
			get
			{
				return _isThrown;
			}
			set
			{
				_isThrown = value;
				// Unity's Vector3 == tolerates tiny differences, so a Shopkin resting at the
				// target that is marked not thrown (as Initialize and JumpOffCheckout do) starts
				// its disappointment animation.
				if (!_isThrown && this.transform.position == ObralioProperties.TargetPosition)
				{
					ShowDisppointment();
				}
			}
		}
		public bool IsKinematic 
		{ 
			get{ return rigidbody.isKinematic;}
			private set
            {
				rigidbody.isKinematic = value;
			}
		}

		private bool _hasLanded = false;
		public bool HasLanded
		{
			get
			{
				return _hasLanded;
			}
			private set
			{
				_hasLanded = value;
				// Landing moves the whole hierarchy to the "DrawOnTop" layer; clearing the flag
				// restores "Shopkin".
				SetCameraLayer(_hasLanded ? "DrawOnTop" : "Shopkin");
			}
		}
		
		private void Start()
		{
			worldPointDepth = transform.position.z - Camera.main.transform.position.z;
			screen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, worldPointDepth));
			buffer = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.2f, 0, worldPointDepth));
			// The disposal x is the world x of the right screen edge plus the world x of a point
			// 20% across the bottom edge, both taken at the Shopkin's depth from the camera.
			pos_x = screen.x + buffer.x;
		}
		
		private void Update()
		{
			if(initialized && !disposeMe)
			{
				// Passing that x or falling to y -10 flags the Shopkin for disposal, and detaching
				// stops the belt from carrying it further.
				if(this.transform.position.x >= pos_x || this.transform.position.y <= pos_y)
				{
					disposeMe = true;
					this.transform.parent = null;
				}
				if(this.transform.position.x >= GameProperties.CONVEYOR_TREAD_END_X)
				{
					SetCameraLayer("Shopkin");
					this.transform.parent = null;
				}
			}
		}
		
		private void FixedUpdate()
		{
			if (!rigidbody.isKinematic)
			{
				// A loose body almost at rest (under 0.1 units/s) is nudged 0.01 × timeScale to
				// the right each physics step, so it keeps drifting instead of stopping; at
				// timeScale 0 it stays put.
				if (rigidbody.velocity.magnitude < 0.1f)
				{
					this.transform.position = new Vector3(this.transform.position.x + (0.01f * Time.timeScale), this.transform.position.y, this.transform.position.z);
				}
			} 
		}
		
		public void Initialize(ObralioInitMove _shopkinInitMove)
		{
			// Stopping coroutines first cancels any jump, jump-off or disappointment left from
			// this pooled object's previous use.
			StopAllCoroutines();
			_isDisappointed = false;

			// This must come before the IsKinematic setter, which reads rigidbody; kinematic mode
			// keeps physics from fighting the scripted jump.
			rigidbody = GetComponent<Rigidbody>();
			this.disposeMe = false;
			gameObject.SetActive(true);
			IsKinematic = true;
			this.shopkinInitMove = _shopkinInitMove;
			HasLanded = false;
			
			IsThrown = false;
			StartCoroutine(SetAnimationTriggerIE(ObralioAnimations.JumpStart.trigger));
		}
		
		private IEnumerator SetAnimationTriggerIE(string trigger)
		{
			// The trigger and the start move wait until the end of the frame in which the object
			// was reactivated.
			yield return new WaitForEndOfFrame();
			_animator.SetTrigger(trigger);
			StartCoroutine(MoveToStartPos(shopkinInitMove));
		}

		public void Dispose()
		{
			gameObject.SetActive(false);
			IsKinematic = true;
			this.transform.position = ObralioProperties.InitialPosition;
			rigidbody.velocity = Vector3.zero;
			initialized = false;
			jumpOffscreen = false;
			HasLanded = false;
		}
		private float JumpPosition(float lerpValue, float jumpPeak)
		{
			// 4t − 4t² is 0 at t = 0 and t = 1 and peaks at 1 when t = 0.5; for example, t = 0.25
			// gives 0.75, so with a peak of 2 the lift is 1.5.
			float height = -4 * Mathf.Pow(lerpValue, 2) + 4 * lerpValue;
			return Mathf.Lerp(0, jumpPeak, height);
		}
		
		private IEnumerator MoveToStartPos(ObralioInitMove shopkinInitMove)
		{
			Vector3 target = shopkinInitMove.targetPos;
			float startTime = Time.time;
			while (Time.time < startTime + shopkinInitMove.moveTime)
			{
				// A throw during the jump ends it where it is, without the landing trigger or the
				// snap to the target.
				if (IsThrown)
				{
					initialized = true;
					yield break;
				}

				float lerpValue = (Time.time - startTime) / shopkinInitMove.moveTime;
				float jumpHeight = JumpPosition(lerpValue, 2);
				transform.position = Vector3.Lerp(shopkinInitMove.sourcePos, target, lerpValue) + new Vector3(0f, jumpHeight, 0f);
				yield return null;
			}
			// If moveTime is zero or less, the loop never runs and the Shopkin snaps straight to
			// the target.
			_animator.SetTrigger(ObralioAnimations.JumpInSmallMart.trigger);
			transform.position = target;
			initialized = true;
		}

		private void RandomiseFlyAnimation()
		{
			// The integer Range excludes 4, so each of the four fly triggers is picked one time in
			// four.
			switch(Random.Range(0, 4))
			{
				case 0:
					_animator.SetTrigger(ObralioAnimations.FlyTumble.trigger);
					break;
				case 1:
					_animator.SetTrigger(ObralioAnimations.FlySuperman.trigger);
					break;
				case 2:
					_animator.SetTrigger(ObralioAnimations.FlyBackwardsTumble.trigger);
					break;
				case 3:
					_animator.SetTrigger(ObralioAnimations.Fly.trigger);
					break;
			}
		}

		public void StartThrow()
		{
			RandomiseFlyAnimation();

			// From here physics moves the body, and Update's bounds checks decide when it is
			// disposed.
			IsKinematic = false;
		}
		private Vector3? BagPosition()
		{
			ShopkinBag bag = FindObjectOfType<ShopkinBag>();
			if (bag != null)
			{
				return bag.transform.position;
			}
			return null;
		}

		private void BagAnimation(string colliderName)
		{
			// Hits on the back edge make the bag react to the right; the front edge, or any
			// collider whose name contains "Face", makes it react to the left.
			if (colliderName.Equals("Edge Collider Back"))
			{
				BagAnimationComponent().SetTrigger(BagAnimations.ReactRight.trigger);
			}
			else if (colliderName.Equals("Edge Collider") || colliderName.Contains("Face"))
            {
				BagAnimationComponent().SetTrigger(BagAnimations.ReactLeft.trigger);
			}
		}
		
		private void OnCollisionEnter(Collision collision)
		{
			// Ignoring collisions while jumping off or after landing means only the first ground
			// contact counts.
			if (jumpOffscreen || HasLanded) return;

			if (collision.gameObject.name.Contains("Ground"))
			{
				HasLanded = true;
				transform.parent = belt;
				if (BagPosition() != null)
				{
					// Landing right of the bag and at or beyond the tread's end plays the failed
					// landing; every other ground landing, including one where no bag exists,
					// jumps off the checkout.
					if (this.transform.position.x > BagPosition().Value.x)
					{
						if (this.transform.position.x >= GameProperties.CONVEYOR_TREAD_END_X)
						{
							StartCoroutine(ReleaseFromConveyorTread(ObralioAnimations.LandFail.duration));
						}
						else
						{
							StartCoroutine(JumpOffCheckout(ObralioAnimations.JumpOffCheckout.duration));
						}
					}
					else
					{
						StartCoroutine(JumpOffCheckout(ObralioAnimations.JumpOffCheckout.duration));
					}
					
					
				}
				else
				{
					StartCoroutine(JumpOffCheckout(ObralioAnimations.JumpOffCheckout.duration));
				}
			}
			
			// The bag reaction runs for each collision that passed the guard, including the ground
			// hit itself.
			BagAnimation(collision.gameObject.name);
		}
		private Animator BagAnimationComponent()
		{
			ShopkinBag bag = FindObjectOfType<ShopkinBag>();
			var bagSprite = bag.transform.FindChild("ShoppingBag").gameObject;
			return bagSprite.GetComponent<Animator>();
		}

		private void SetCameraLayer(string layerName)
		{
			gameObject.layer = LayerMask.NameToLayer(layerName);
			var childs = transform.GetComponentsInChildren<Transform>();
			foreach (var child in childs)
			{
				child.gameObject.layer = LayerMask.NameToLayer(layerName);
			}
		}
		
		public void JumpOff()
		{
			StartCoroutine(JumpOffCheckout(ObralioAnimations.JumpOffCheckout.duration));
		}
		
		private IEnumerator JumpOffCheckout(float overTime)
		{
			_animator.SetTrigger(ObralioAnimations.JumpOffCheckout.trigger);
			// jumpOffscreen blocks collision handling and the bag's landing event while the
			// animation plays.
			jumpOffscreen = true;
			transform.parent = null;
			yield return new WaitForSeconds(overTime);
			jumpOffscreen = false;
			this.disposeMe = true;
			// Clearing IsThrown here may start the disappointment animation through the setter;
			// the controller is told last, after disposeMe is set.
			this.IsThrown = false;
			SmallMartController.Instance.OnJumpOff(this);
		}
		private IEnumerator ReleaseFromConveyorTread(float overTime)
		{
			_animator.SetTrigger(ObralioAnimations.LandFail.trigger);
			transform.parent = null;
			float startTime = Time.time;
			// For the length of the animation, the Shopkin is detached again on each frame it is
			// at or beyond the tread end.
			while (Time.time < startTime + overTime)
			{
				if (this.transform.position.x >= GameProperties.CONVEYOR_TREAD_END_X)
				{
					transform.parent = null;
				}
				yield return new WaitForEndOfFrame();
			}
		}
		public void ShowDisppointment()
		{
			// A disappointment that is already playing is not restarted; the coroutine clears the
			// flag once the animation's duration has passed.
			if (_isDisappointed) return;

			_isDisappointed = true;
			_animator.SetTrigger(ObralioAnimations.Disappointed.trigger);
			StartCoroutine(Disappointed(ObralioAnimations.Disappointed.duration));
		}
		
		private IEnumerator Disappointed(float overTime)
		{
			float startTime = Time.time;
			while (Time.time < startTime + overTime)
			{
				yield return new WaitForEndOfFrame();
			}
			_isDisappointed = false;
		}
	}
}
