/*
 * Side-scrolling runner. While IsMoving, each Update moves it along negative x, raycasts down to
 * set ground state, then applies a hand-rolled jump and fall model driven by JumpInput, which
 * other code sets. CheckGround runs before JumpMovement, so the jump branch always sees this
 * frame's ground result. Falling below y -10 reports a loss, and the manager answers by calling
 * Reset.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private Vector3 startPosition;

    private PartyBumperCarsManager pbcManager;

    [SerializeField]
    private float speed = 10;

    [SerializeField]
    private float maxJumpAcceleration = 5;

    [SerializeField]
    private float jumpHoldScale = 5;

    /// <summary>
    /// Works as the current vertical speed: set to maxJumpAcceleration on takeoff, reduced each
    /// airborne frame (going negative to fall) and zeroed on the ground.
    /// </summary>
    [SerializeField]
    private float jumpAcceleration;

    [SerializeField]
    private float fallSpeed = 10;

    private bool isMoving;
    private bool grounded;
    private bool isJumping;
    private bool jumpInput;

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    public bool Grounded
    {
        get { return grounded; }
        set { grounded = value;}
    }

    public bool IsJumping
    {
        get { return isJumping; }
        set { isJumping = value; }
    }

    public bool JumpInput
    {
        get { return jumpInput; }
        set { jumpInput = value; }
    }
    // Use this for initialization
    void Start ()
    {
        pbcManager = PartyBumperCarsManager.Instance;    
	}
	
    public void Reset()
    {
        isMoving = false;
        grounded = false;
        isJumping = false;
        jumpInput = false;
        jumpAcceleration = 0;
        transform.position = startPosition;
    }
    
	// Update is called once per frame
	void Update ()
    {
        if (!isMoving)
            return;

        MoveForward();
        CheckGround();

        Debug.DrawRay(transform.position, Vector3.down * 1.1f, Color.red);

        JumpMovement();

        // The manager's LoseGame calls Reset, which clears isMoving, so the loss is not reported
        // again on the next frame.
        if (transform.position.y < -10)
            pbcManager.LoseGame();
	}

    private void MoveForward()
    {
        Vector3 pos = transform.position;
        // Uses deltaTime, so forward distance scales with frame length: at speed 10, 10 units
        // per second regardless of frame rate.
        pos.x -= speed * Time.deltaTime;
        transform.position = pos;
    }

    private void JumpMovement()
    {
        Vector3 pos = transform.position;

        // Takeoff frame. With the default maxJumpAcceleration of 5, the lift is 5 * 2.5 = 12.5
        // units per second times deltaTime.
        if (Grounded && JumpInput && !IsJumping)
        {
            jumpAcceleration = maxJumpAcceleration;

            pos.y += jumpAcceleration * (maxJumpAcceleration * 0.5f)  * Time.deltaTime;
            
            Grounded = false;
            IsJumping = true;
        }
        else if (!Grounded && JumpInput)
        {
            pos.y += jumpAcceleration * Time.deltaTime;
            jumpAcceleration -= Time.deltaTime * jumpHoldScale;
        }
        else if(Grounded)
        {
            jumpAcceleration = 0;
        }
        else
        {
            pos.y += jumpAcceleration * Time.deltaTime;
            jumpAcceleration -= Time.deltaTime * fallSpeed;
        }

        transform.position = pos;
    }

    private void CheckGround()
    {
        // Any collider within the maximum distance of 1 below the pivot counts as ground, since no
        // layer mask is given. A miss also marks jumping, which blocks takeoff until ground is hit
        // again.
        if(Physics.Raycast(transform.position, Vector3.down * 1.1f, 1))
        {
            Grounded = true;
            IsJumping = false;
        }
        else
        {
            grounded = false;
            IsJumping = true;
        }
    }
}
