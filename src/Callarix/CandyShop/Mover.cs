/*
 * Drags a Rigidbody sideways to follow the first touch, clamped between maxLeftX and maxRightX.
 * The touch handlers only set a destination, and FixedUpdate steers the body towards it.
 * ReturnToCenter moves the target to x = 0 and blocks further drags. LockBagFor holds the body
 * still for a given time.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

namespace Callarix.CandyShop
{
	public class Mover : MonoBehaviour {

	    Vector3 screenPoint;

	    Vector3 offset;

	    Vector3 touch_startPos;

	    Vector3 touch_currentPos;

	    Vector3 touch_endPos;


	    [SerializeField]
	    private HasMovedEvent callback;

	    public Rigidbody rbToMove;

	    Vector3 dest; 

	    [System.NonSerialized]
	    public float maxLeftX;

	    [System.NonSerialized]
	    public float maxRightX;

	    private float lastSqrMag;

	    public float movementSpeed;

	    bool _hasMoved;

	    bool _isReturningToCenter;

	    bool _isLocked;

	    Animator _animator;

		// Use this for initialization
		void Start () {
			dest = rbToMove.position;

			lastSqrMag = Mathf.Infinity;

			_hasMoved = false;

			_isReturningToCenter = false;

			_isLocked = false;

			_animator = GetComponentInParent<Animator>();
		}

	    void OnMouseDown()
	    {
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.parent.position);

	        touch_startPos = Input.GetTouch(0).position;
	        
	        // The offset keeps the gap between the parent's position and the touch point, so the
	        // object does not snap its centre under the finger.
	        offset = gameObject.transform.parent.position - Camera.main.ScreenToWorldPoint(new Vector3(touch_startPos.x,  gameObject.transform.parent.position.y, screenPoint.z));
	    }

	    void OnMouseDrag()
	    {
	       if(_isReturningToCenter){
	            return;
	        }

	        touch_currentPos = Input.GetTouch(0).position;

			Vector3 curScreenPoint = new Vector3(touch_currentPos.x, gameObject.transform.parent.position.y, screenPoint.z);

			// Only x follows the finger; y and z keep the body's current values.
			dest = new Vector3(Camera.main.ScreenToWorldPoint(curScreenPoint).x + offset.x, rbToMove.position.y, rbToMove.position.z);
	        
	        dest.x = Mathf.Clamp(dest.x, maxLeftX, maxRightX);

	        callback.Invoke();
	    }

		void FixedUpdate () {
		    Vector3 toDest = dest - rbToMove.position;
		    float curSqrMag = toDest.sqrMagnitude;
		    // Speed grows with distance: 2 units away at movementSpeed 5 gives 10 units/s, and the
		    // body slows as it nears dest.
		    Vector3 velocity = toDest * movementSpeed;

		    if(curSqrMag > lastSqrMag){
		        velocity = Vector3.zero;
		    }

		    // While locked the body is held still, but drags still update dest, so it heads for
		    // the latest target once unlocked.
		    if(_isLocked){
				velocity = Vector3.zero;
		    }

	        rbToMove.velocity = velocity;
		}

	    public void ReturnToCenter(){
	        _isReturningToCenter = true;

	        dest.x = 0f;
	    }

	    public void LockBagFor(float time){
	        if(_isLocked){
	            return;
	        }

	        StartCoroutine(LockBagCo(time));
	    }

	    IEnumerator LockBagCo(float time){
	        _isLocked = true;

	        yield return new WaitForSeconds(time);

	        _isLocked = false;
	    }

	    public bool IsLocked(){
	        return _isLocked;
	    }

	    [System.Serializable]
		public class HasMovedEvent : UnityEvent {}
	}
}
