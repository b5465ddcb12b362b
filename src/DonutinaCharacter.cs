/*
 * Physics-driven character for the donut game: taps call Jump, ground collisions call Land, and
 * donut collisions call Hit, which reports to DonutinaController through StreakEnded. jumpCount
 * both counts jumps and acts as a lock. Values at or above maxJumpCount block jumping until Land
 * resets the count to 0, and the tutorial sets it directly.
 */
using UnityEngine;
using System.Collections;
using TorvaRa;
using Callarix.Donutina;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody))]
public class DonutinaCharacter : MonoBehaviour
{
    #region Editor Attributes
    [SerializeField] float jumpForce;
    [SerializeField] float doubleJumpForce;
    [SerializeField] float jumpLockTime;
    /// <summary>
    /// Number of jumps allowed before landing; each jump after the first uses doubleJumpForce.
    /// </summary>
    [SerializeField] int maxJumpCount = 2;
    [SerializeField] AudioClip[] jumpSounds;
    [SerializeField] AudioClip[] hitSounds;
    #endregion

    Animator characterAnimator;
    Rigidbody characterRigidBody;

    int jumpCount;
    bool airborne;
    private int lastJumpIndex;
    private bool pausedForTutorial;

    public DonutinaController gameController;
    /// <summary>
    /// Cleared when a donut hits the character in the air and restored on landing; the controller
    /// ignores clears while it is false.
    /// </summary>
    public bool canScorePoint = true;
    /// <summary>
    /// Buffered jump: a tap made just before landing is replayed by Land.
    /// </summary>
    bool shouldJumpOnLand = false;

    void Awake()
    {
        characterAnimator = GetComponent<Animator>();
        characterRigidBody = GetComponent<Rigidbody>();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Jump()
    {
        if (pausedForTutorial) return;

        // A jump needs a spare count and a fall slower than 6 units per second. Velocity is zeroed
        // first, so each jump reaches the same height whatever the motion before it.
        if (jumpCount < maxJumpCount && characterRigidBody.velocity.y > -6f)
        {
            shouldJumpOnLand = false;
            characterRigidBody.velocity = Vector3.zero;
            airborne = true;
            if (jumpCount > 0)
            {
                characterRigidBody.AddForce(new Vector3(0, doubleJumpForce, 0));
                characterAnimator.SetTrigger("DoubleJump");
            }
            else
            {
                characterRigidBody.AddForce(new Vector3(0, jumpForce, 0));
                characterAnimator.SetTrigger("Jump");
            }
            int index = Random.Range(0, jumpSounds.Length);
            // Avoids repeating the previous jump sound when more than one clip is available.
            while (jumpSounds.Length > 1 && index == lastJumpIndex)
            {
                index = Random.Range(0, jumpSounds.Length);
            }
            lastJumpIndex = index;
            if (jumpSounds.Length > 0) MKAudioManager.Play(jumpSounds[index]);
            characterAnimator.SetBool("Airborne", airborne);
            jumpCount++;
        }
        else if (characterRigidBody.velocity.y < 0f)
        {
            if (transform.position.y < 2f)
            {
                shouldJumpOnLand = true;
            }
        }
    }

    public void Land()
    {
        airborne = false;
        jumpCount = 0;
        canScorePoint = true;

        characterAnimator.SetTrigger("Land");
        characterAnimator.SetBool("Airborne", false);
        if (shouldJumpOnLand)
            Jump();
    }

    public void Hit(bool coin = false)
    {
        gameController.StreakEnded();
        if (airborne)
        {
            // A mid-air hit uses 99 to block jumps until Land, then bounces the character at 70%
            // of the double-jump force.
            jumpCount = 99;
            if (!coin) canScorePoint = false;
            characterRigidBody.velocity = Vector3.zero;
            characterRigidBody.AddForce(new Vector3(0, doubleJumpForce * 0.7f, 0));
            characterAnimator.SetInteger("RandomHit", UnityEngine.Random.Range(0, 1));
            characterAnimator.SetTrigger("Hit");
        }
        else
        {
            // On the ground only donut hits animate; a coin hit just plays the sound.
            if (!coin)
            {
                characterAnimator.SetInteger("RandomHit", UnityEngine.Random.Range(0, 2));
                characterAnimator.SetTrigger("Hit");
            }
        }

        MKAudioManager.Play(hitSounds[UnityEngine.Random.Range(0, hitSounds.Length)]);
    }

    IEnumerator LockJump()
    {
        // Blocks jumping for jumpLockTime seconds, then allows a fresh set of jumps.
        jumpCount = 99;
        yield return new WaitForSeconds(jumpLockTime);
        jumpCount = 0;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "GroundCollider")
        {
            Land();
        }
        // Donut colliders sit on a child object, so the tag is read from the parent.
        if (collision.transform.parent.gameObject.tag.Equals("RollingDonut"))
        {
            collision.transform.parent.gameObject.GetComponent<RollingDonut>().HitCharacter();
            Hit();
        }
    }

    public void PauseForTutorial(bool setKinematic = true)
    {
        if (setKinematic) characterRigidBody.isKinematic = true;
        pausedForTutorial = true;
    }

    public void UnPauseForTutorial()
    {
        // Always clears kinematic, whatever PauseForTutorial set.
        characterRigidBody.isKinematic = false;
        pausedForTutorial = false;
    }

    public void TutorialLockDoubleJump()
    {
        // A count of 99 blocks jumps until the next Land.
        jumpCount = 99;
    }

    public void TutorialUnLockDoubleJump()
    {
        // With a count of 1, the next Jump is a double jump, after which the count reaches the
        // default maxJumpCount of 2.
        jumpCount = 1;
    }

    public void PauseAnimation()
    {
        characterAnimator.enabled = false;
    }

    public void UnPauseAnimation()
    {
        characterAnimator.enabled = true;
    }

    public void StartIdle()
    {
        characterAnimator.SetTrigger("Idle");
    }

    public void DisablePositionLockComplete()
    {
        characterRigidBody.constraints = RigidbodyConstraints.None;
    }

    public void DisablePositionLockX()
    {
        // Frees only X, so iTween can move the character horizontally.
        characterRigidBody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    }

    public void EnablePositionLockX()
    {
        characterRigidBody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
    }

    public void StartJumpAnim()
    {
        characterAnimator.SetTrigger("Jump");
    }

    public void StartWalkAnim()
    {
        characterAnimator.SetTrigger("Walk");
    }
}
