/*
 * Lets the player place particle effects by touch. It lists brush buttons, tracks the selected
 * effect prefab, and in Update spawns an effect where a single touch begins inside the effect
 * area, then moves it while that touch continues. While this component is enabled, StickerPicker's
 * touches are disabled, and they are re-enabled on disable. The brush list is built once, with
 * always-unlocked brushes first and the rest ordered by id. Each spawned effect is recorded on the
 * undo stack.
 */
using System.Linq;
using UnityEngine;
using Callarix.ComicCreator;

public class EffectListManager : MonoBehaviour
{
	private static EffectListManager _instance;
	
	/// <summary>
	/// Found in the scene on first access and cached; it stays null if no instance exists.
	/// </summary>
	public static EffectListManager Instance
	{
		get { 
			if (_instance == null) { 
				_instance = FindObjectOfType<EffectListManager>();
			}
			
			return _instance; 
		}
	}
	[SerializeField]
	private Canvas canvas;
	[SerializeField]
	private RectTransform leftPanel;
	[SerializeField]
	private Transform effectParent;
	[SerializeField]
	private RectTransform buttonsParent;
	[SerializeField]
	private EffectListItem effectButtonPrefab;
	
	protected GameObject currentEffectPrefab;
	protected GameObject currentEffect;
	/// <summary>
	/// Added to each new effect's particle render queue, giving 0 for the first effect, 1 for the
	/// second, and so on, so later effects draw above earlier ones.
	/// </summary>
	private int currentEffectCount = 0;

	private bool touchesDisabled;
	private bool listHasBeenCreated;
	
	public void EnableTouches()
	{
		touchesDisabled = false;
	}
	
	public void DisableTouches()
	{
		touchesDisabled = true;
	}

	private void FillList()
	{
		if (listHasBeenCreated)
		{
			return;
		}
		listHasBeenCreated = true;
		var brushCollection = Resources.Load<BrushesCollection>("Brushes");
		// One purchase unlocks every brush; without it only brushes marked alwaysUnlocked are
		// unlocked.
		var unlocked = StoreController.Instance.IsItemUnlocked(brushCollection.iapId);
		var brushes = brushCollection.brushes.OrderByDescending(b => b.alwaysUnlocked).ThenBy(b => b.id);
		foreach(var brush in brushes)
		{
			var item = Instantiate(effectButtonPrefab);
			item.transform.SetParent(transform, false);
			item.SetEffectData(brush);
			item.SetUnlocked(unlocked || brush.alwaysUnlocked);
		}
	}

	protected void OnEnable()
	{
		StickerPicker.Instance.DisableTouches();
		FillList();
		// Each enable reselects the first child item's effect, which replaces any earlier choice.
		currentEffectPrefab = GetComponentInChildren<EffectListItem>().effectPrefab;
		var effectListItems = GetComponentsInChildren<EffectListItem>();
		foreach(var e in effectListItems)
		{
			e.SetSelected(currentEffectPrefab == e.effectPrefab);
		}
	}

	protected void OnDisable() {
		StickerPicker.Instance.EnableTouches();
	}

	public void SetCurrentEffect(GameObject current) {
		currentEffectPrefab = current;
		var effectListItems = GetComponentsInChildren<EffectListItem>();
		foreach(var e in effectListItems)
		{
			e.SetSelected(currentEffectPrefab == e.effectPrefab);
		}
	}

	public void Update()
	{
		if (touchesDisabled)
		{
			currentEffect = null;
			return;
		}

		// A held effect is released when the touch count is not exactly one, e.g. when a second
		// finger lands.
		if (currentEffect != null && InputHelper.touchCount != 1) {
			currentEffect = null;
		}

		if (InputHelper.touchCount == 1)
		{
			foreach (Touch t in InputHelper.touches)
			{			
				Vector2 touchPointer = StickerPicker.Instance.TouchToLocalPoint(t.position);
				
				// A touch counts as inside only when it is within the effect area and not over any
				// button.
				bool inCollider = RectTransformUtility.RectangleContainsScreenPoint(effectParent.GetComponent<RectTransform>(), t.position, canvas.worldCamera);
				if (ButtonsContainScreenPoint(t.position))
				{
					inCollider = false;
				}

				// If a touch leaves the area while an effect is held, the effect is placed at the
				// touch point and then released.
				if (!inCollider && currentEffect != null)
				{
					currentEffect.transform.localPosition = touchPointer;
					currentEffect = null;
				}
				else if (t.phase == TouchPhase.Began && inCollider != false)
				{
					currentEffect = Instantiate(currentEffectPrefab);
					currentEffect.transform.SetParent(effectParent);
					currentEffect.transform.localScale = Vector3.one;
					currentEffect.transform.localPosition = touchPointer;
					foreach(ParticleSystem p in currentEffect.GetComponentsInChildren<ParticleSystem>())					
					{
						p.Emit(1);
						p.Play();
						p.GetComponent<ParticleSystemRenderer>().material.renderQueue += currentEffectCount;
					}
					currentEffectCount++;
					UndoStack.Instance.RecordCreation(currentEffect);
				}
				else if (currentEffect != null)
				{
					currentEffect.transform.localPosition = touchPointer;
				}
			}
		}
	}

	private bool ButtonsContainScreenPoint(Vector2 point)
	{
		foreach (Transform b in buttonsParent.transform)
		{
			if (RectTransformUtility.RectangleContainsScreenPoint(b.GetComponent<RectTransform>(), point, canvas.worldCamera))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// This step can only unlock items and never relocks them; it does nothing before the list
	/// exists.
	/// </summary>
	private void RefreshUnlockState()
	{
		if (!listHasBeenCreated)
		{
			return;
		}

		var brushCollection = Resources.Load<BrushesCollection>("Brushes");
		var unlocked = StoreController.Instance.IsItemUnlocked(brushCollection.iapId);

		if (unlocked)
		{
			foreach(var e in GetComponentsInChildren<EffectListItem>())
			{
				e.SetUnlocked(unlocked);
			}
		}
	}
}
