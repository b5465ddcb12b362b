/*
 * A touch button that tracks a press from pointer-down to click, drives Animator flags for
 * Pressed, Disabled, Pulsing and Clicked, and plays a click sound. A click counts only when the
 * pointer goes down and comes up without leaving, and only while FullyInteractable holds. On
 * click, the UnityEvent runs first and then the sound and trigger play. Drag events are handed to
 * the parent hierarchy, so a button inside a scrolling container still lets the container scroll.
 * When the parent takes the drag, the press is cancelled.
 */
using TorvaRa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BetterButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// Records the last state sent to the Disabled animation, so that OnEnable can reapply it if
    /// the animator wasn't ready when the value changed.
    /// </summary>
    private bool visuallyInteractable;
    [SerializeField]
    private bool interactable = true;

    public bool Interactable
    {
        get { return interactable; }
        // Changes both the logic flag and the Disabled animation; use SetInteractableSilently to
        // change only the logic.
        set
        {
            SetInteractableSilently(value);
            SetInteractableAnimation(value);
        }
    }

    protected bool FullyInteractable
    {
        // Returns true whenever no MasterController exists. Otherwise the button must be
        // Interactable and the UI must not be locked for this object.
        get
        {
            return MasterController.Instance == null || (Interactable && !Singleton<MasterController>.Instance.IsUILocked(gameObject));
        }
    }

    public virtual void SetInteractableSilently(bool value)
    {
        interactable = value;
    }

    public bool VisuallyInteractable
    {
        get { return visuallyInteractable; }
    }

    protected virtual void SetInteractableAnimation(bool value)
    {
        visuallyInteractable = value;
        // Skipped while the animator is missing or not initialized; visuallyInteractable still
        // keeps the value for OnEnable.
        if (animator != null && animator.isInitialized)
        {
            animator.SetBool("Disabled", !value);
        }
    }

    [SerializeField]
    private bool pulsing;

    public bool Pulsing
    {
        get { return pulsing; }
        set
        {
            // The field is stored even when the animator can't take it yet, and OnEnable pushes it
            // again.
            pulsing = value;
            SetPulsingAnimation(value);
        }
    }

    protected void SetPulsingAnimation(bool value)
    {
        if (animator != null && animator.isInitialized)
        {
            animator.SetBool("Pulsing", value);
        }
    }

    [SerializeField]
    UnityEvent onClickHandler;
    public UnityEvent OnClickHandler { get { return onClickHandler; } }

    [SerializeField]
    AudioClip clickSound;

    protected Animator animator;
    protected bool pressed;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        // Starts the visual state from the serialized flag, so the first OnEnable shows the
        // inspector setting.
        visuallyInteractable = interactable;
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        // Reapplies both stored flags, because the setters skip the animator when it isn't
        // initialized.
        SetInteractableAnimation(visuallyInteractable);
        SetPulsingAnimation(Pulsing);
    }

    protected virtual void OnDisable()
    {
        // Clears a press that was pending when the object was disabled, so that no stale press
        // turns into a click after re-enabling.
        Reset();
    }

    protected void Reset()
    {
        pressed = false;
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (FullyInteractable)
        {
            if (animator != null && animator.isInitialized) { animator.SetBool("Pressed", true); }
            pressed = true;
        }
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        // Leaving the button while pressed cancels the press, so a later pointer-up here won't
        // fire a click.
        if (FullyInteractable && pressed)
        {
            if (animator != null && animator.isInitialized) { animator.SetBool("Pressed", false); }
            pressed = false;
        }
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Fires only if the press began on this button and wasn't cancelled by exit or drag.
        if (FullyInteractable && pressed)
        {
            if (animator != null && animator.isInitialized) { animator.SetBool("Pressed", false); }
            pressed = false;
            OnPointerClick(eventData);
        }
    }

    protected virtual void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    public virtual void OnClick()
    {
        // The listeners run before the sound, so a listener that disables the button still gets
        // the sound and trigger.
        if (onClickHandler != null)
        {
            onClickHandler.Invoke();
        }
        PlayClick();
    }

    protected void PlayClick()
    {
        // Buttons whose parent holds a TabPanelTab stay silent and skip the Clicked trigger while
        // the tutorial is active.
        if (transform.parent.GetComponent<TabPanelTab>() != null && TutorialManager.Instance.IsTutorialActive)
        {
            return;
        }

        MKAudioManager.Play(clickSound);

        if (animator != null && animator.isInitialized) { animator.SetTrigger("Clicked"); }
    }

    #region drag events
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        // Sends the drag to the nearest ancestor with a begin-drag handler. If one accepts it, the
        // press is cancelled through the exit path, so releasing does not click.
        GameObject handler = ExecuteEvents.ExecuteHierarchy(this.transform.parent.gameObject, eventData, ExecuteEvents.beginDragHandler);
        if (handler != null)
        {
            ((IPointerExitHandler)this).OnPointerExit(eventData);
        }
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        ExecuteEvents.ExecuteHierarchy(this.transform.parent.gameObject, eventData, ExecuteEvents.dragHandler);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        ExecuteEvents.ExecuteHierarchy(this.transform.parent.gameObject, eventData, ExecuteEvents.endDragHandler);
    }

    #endregion
}
