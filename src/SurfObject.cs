/*
 * Base class for scrolling surf objects. Awake records the local position, scale and box collider.
 * Init reactivates the object, places it at a given or recorded local position, sets its speed and
 * enables collision and movement. CleanUp shrinks it to zero with DOTween and deactivates it, and
 * entering a Bounds-tagged trigger calls CleanUp. Subclasses override Update to do the moving.
 */
using DG.Tweening;
using UnityEngine;

public class SurfObject : MonoBehaviour
{
    protected BoxCollider boxCollider;

    [SerializeField]
    protected AudioClip collideSound;

    protected Vector3 initialPosition;

    protected Vector3 initialScale;
    
    protected float speed = 1;

    protected bool isMoving = true;

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    private void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
        initialScale = this.transform.localScale;
        // Captured before any Init, so it is the placement used when Init receives no position.
        initialPosition = this.transform.localPosition;
    }
    /// <summary>
    /// Initialize the level segment. 
    /// </summary>
    /// <param name="speed">Movement speed of the level segment.</param>
    public virtual void Init(float speed, Vector3 initialPos = new Vector3())
    {
        gameObject.SetActive(true);
        // The zero vector means no position was given, so this argument cannot place an object at
        // exactly local (0,0,0); that case falls back to the Awake position.
        transform.localPosition = (initialPos == new Vector3()) ? initialPosition : initialPos;
        this.speed = speed;
        if (boxCollider != null)
            boxCollider.enabled = true;
        isMoving = true;
    }

    protected virtual void Update()
    {
        // The base has no motion of its own; subclasses add movement after this check.
        if (!isMoving)
            return;
    }

    public virtual void CleanUp()
    {
        // Deactivation waits for the 0.5 second shrink, while the collider and isMoving are
        // cleared at once so nothing triggers or moves during the shrink.
        transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        
        });

        if (boxCollider != null)
            boxCollider.enabled = false;

        isMoving = false;
    }

    protected virtual void OnTriggerEnter(Collider collision)
    {
        if (collision.CompareTag("Bounds"))
        {
            CleanUp();
        }
    }
}
