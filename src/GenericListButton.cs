/*
 * Base for list buttons that must tell a tap from a scroll. Pointer down records the position and
 * starts a hold. Update cancels the hold once the pointer moves past a threshold or the press
 * lasts longer than clickTime. Pointer up fires OnButtonClicked only if the hold survived and no
 * drag is under way. A hold starts only when a ComicCreatorController was found on enable, and
 * pressing also cancels StickerPicker's current touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Callarix.ComicCreator;

public abstract class GenericListButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]
	protected float dragXThreshold = 100;
	[SerializeField]
	protected float dragYThreshold = 100;
	[SerializeField]
	protected float clickTime = 0.25f;
	[SerializeField]
	protected AudioClip onClickSound;

	protected Vector2 mousePos;
	protected bool held = false;
	protected float heldTime = 0;

	private ComicCreatorController gameController;

	/// <summary>
	/// Read in CheckDrag to compare the pointer's position with mousePos.
	/// </summary>
	private PointerEventData currentPointerData;
	
	protected void OnEnable() {
		gameController = FindObjectOfType<ComicCreatorController>();
	}
	
	protected abstract void OnButtonClicked();
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (gameController != null) {
			mousePos = StickerPicker.Instance.TouchToLocalPoint(eventData.position);
			held = true;
			StickerPicker.Instance.CancelTouch();
			currentPointerData = eventData;
		}
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if (held && !eventData.dragging)
		{
			if (onClickSound != null)
			{
	AudioController.Instance.PlayOneShotClip(onClickSound, false);
			}
			OnButtonClicked();
		}
		
		held = false;
		heldTime = 0;
		currentPointerData = null;
	}

	protected void Update()
	{
		if (held)
		{
			CheckDrag();
		}
	}

	protected void CheckDrag()
	{
		Vector2 offset = mousePos - StickerPicker.Instance.TouchToLocalPoint(currentPointerData.position);
		heldTime += Time.deltaTime;

		// With the defaults, a 120-unit vertical move or a 0.3 s press cancels the click.
		if (Mathf.Abs(offset.y) > dragYThreshold || Mathf.Abs(offset.x) > dragXThreshold || heldTime > clickTime)
		{
			held = false;
			return;
		}
	}
}
