/*
 * Builds a vertical, looping picker from instantiated text elements, lets the user drag it and
 * then snaps to the element nearest the centre. AddElement stacks elements one elementHeight
 * apart. Initialise adds the last, default element, records the stack's span as minY/maxY, centres
 * the stack and locks onto that element, and after that no more elements can be added. Dragging
 * rebuilds positions from the ones captured at drag start and wraps elements that pass an edge to
 * the other end. Ending a drag lerps the nearest element to y = 0, and every lock sets
 * SelectedIndex, which raises OnItemLocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BetterScrollWheel : MonoBehaviour, IEndDragHandler, IEventSystemHandler, IDragHandler, IBeginDragHandler
{
	/// <summary>
	/// Pairs an instantiated element with its key name, its displayed label and the wrap offset it
	/// has built up during the current drag.
	/// </summary>
	private class Item
	{
		public RectTransform rect;

		/// <summary>
		/// Sum of the wrap jumps applied during the current drag; it is added to the drag-start
		/// position and reset to zero in OnEndDrag.
		/// </summary>
		public float offsetModifier;

		public string label;

		public string name;

		public Item()
		{
			rect = new RectTransform();
			offsetModifier = 0f;
			label = string.Empty;
			name = string.Empty;
		}

		public Item(RectTransform rect, string name, string label = "")
		{
			offsetModifier = 0f;
			this.rect = rect;
			this.name = name;
			// An empty label falls back to the name, so AddElement("Red") displays "Red".
			this.label = ((label == string.Empty) ? name : label);
			this.rect.name = name;
			// The prefab root needs a TextMeshProUGUI for the label to show.
			rect.GetComponent<TextMeshProUGUI>().text = this.label;
		}
	}

	[Header("Core Settings")]
	[Tooltip("The prefab for the elements the wheel will create for it's elements.")]
	[SerializeField]
	private Transform elementPrefab;

	[Tooltip("The viewport of the wheel.")]
	[SerializeField]
	private RectTransform viewport;

	[Header("Layout Settings")]
	[Tooltip("The height of each element in the scroll wheel.")]
	[SerializeField]
	private float elementHeight;

	[Tooltip("The scale of the items when the reach the edges.")]
	[Range(0f, 1f)]
	[SerializeField]
	private float itemScale;

	[Header("Control Settings")]
	[Range(0f, 2f)]
	[SerializeField]
	[Tooltip("Sensitivity of dragging the wheel.")]
	private float sensitivity = 1f;

	[Tooltip("Whether or not you can interact with the wheel")]
	public bool IsInteractible = true;

	public UnityEvent OnItemLocked;

	private List<Item> items;

	/// <summary>
	/// Half the stacked span below and above centre, set once by Initialise; four elements 100
	/// apart span 300, giving -150 and 150.
	/// </summary>
	private float minY;

	private float maxY;

	private RectTransform rectTransform;

	/// <summary>
	/// Pointer position in this object's local space at drag start; OnDrag measures movement from
	/// it.
	/// </summary>
	private Vector2 mouseStartPointLocal = Vector2.zero;

	/// <summary>
	/// Captured in OnBeginDrag; OnDrag rebuilds every position from these rather than adding up
	/// per-event deltas.
	/// </summary>
	private Vector3[] initialItemPositions;

	private Item defaultItem;

	private int selectedIndex;

	private Coroutine lerpRoutine;

	public bool Initialised { get; private set; }

	/// <summary>
	/// Setting the index also raises OnItemLocked, so every assignment counts as a lock.
	/// </summary>
	private int SelectedIndex
	{
		get
		{
			return selectedIndex;
		}
		set
		{
			selectedIndex = value;
			OnLocked();
		}
	}

	public float SclaingModifier { get; set; }

	public float Sensitivity { get { return sensitivity; } set { sensitivity = value; } }

	public string SelectedOption
	{
		get
		{
			// Returns the key name, not the label, of the locked element.
			return (items != null) ? items[SelectedIndex].name : "default";
		}
	}

	private void Awake()
	{
		if (items == null)
		{
			items = new List<Item>();
		}
		if (rectTransform == null)
		{
			rectTransform = GetComponent<RectTransform>();
		}
	}

	public void AddElement(string name, string label = "")
	{
		AddElementInternal(name, label);
	}

	private Item AddElementInternal(string name, string label = "", int insertionIndex = -1)
	{
		// Once Initialise has run the list is frozen, and adding returns null.
		if (Initialised)
		{
			return null;
		}
		if (items == null || rectTransform == null)
		{
			// Lets elements be added before this component's own Awake has run.
			Awake();
		}
		RectTransform component = UnityEngine.Object.Instantiate(elementPrefab, viewport).GetComponent<RectTransform>();
		Item item = new Item(component, name, label);
		if (insertionIndex == -1)
		{
			// Appending places the element below the last one: the third element (Count 2) with
			// height 100 lands at y = -200.
			item.rect.localPosition = new Vector3(item.rect.localPosition.x, (float)(-items.Count) * elementHeight);
			items.Add(item);
		}
		else
		{
			item.rect.localPosition = new Vector3(item.rect.localPosition.x, (float)(-insertionIndex) * elementHeight);
			for (int i = insertionIndex; i < items.Count; i++)
			{
				items[i].rect.localPosition = new Vector3(items[i].rect.localPosition.x, item.rect.position.y + (float)(i - insertionIndex) * elementHeight);
			}
			items.Insert(insertionIndex, item);
		}
		return item;
	}

	public void Initialise(string name, string label = "", bool insertAtMiddle = false)
	{
		Item item = AddElementInternal(name, label);
		defaultItem = item;
		// With five elements 100 apart the span is 400, so maxY = 200 and minY = -200.
		float firstY = items[0].rect.localPosition.y;
		float lastY = items[items.Count - 1].rect.localPosition.y;
		float span = Mathf.Abs(lastY - firstY);
		maxY = span / 2f;
		minY = (0f - span) / 2f;
		// Set before CenterItems and LockToItem; from here on AddElementInternal refuses further
		// elements.
		Initialised = true;
		CenterItems();
		LockToItem(item);
	}

	private void LockToItem(Item targetItem)
	{
		// Shifts every element so the target sits at y = 0; elements pushed past maxY or minY jump
		// by about one cycle length to the opposite end, so the loop stays continuous.
		float offset = 0f - targetItem.rect.localPosition.y;
		for (int i = 0; i < items.Count; i++)
		{
			float y = items[i].rect.localPosition.y + offset;
			y = ((!(y >= maxY)) ? ((!(y <= minY)) ? y : (y + (maxY - minY - elementHeight))) : (y - (maxY - minY + elementHeight)));
			items[i].rect.localPosition = new Vector3(items[i].rect.localPosition.x, y);
			ScaleItem(i);
		}
		SelectedIndex = items.IndexOf(targetItem);
	}

	public void ScrollToDefault()
	{
		LerpToItem(defaultItem, 0.75f);
	}

	public void ScrollToItem(string name)
	{
		// Only the first element with a matching name is used; an unknown name does nothing.
		List<Item> list = items.Where((Item i) => i.name == name).ToList();
		if (list.Count != 0)
		{
			LerpToItem(list[0], 0.75f);
		}
	}

	private void OnLocked()
	{
		if (OnItemLocked != null)
		{
			OnItemLocked.Invoke();
		}
	}

	private void CenterItems()
	{
		// Half the first-to-last distance, so after the shift the first element sits at +span/2
		// and the last at -span/2, matching maxY and minY.
		float offset = (items[0].rect.localPosition.y - items[items.Count - 1].rect.localPosition.y) / 2f;
		foreach (Item item in items)
		{
			RectTransform rect = item.rect;
			rect.localPosition += new Vector3(0f, offset);
		}
	}

	private void LerpToItem(Item item, float time)
	{
		// Only one lerp runs at a time; a new target cancels the running one wherever it has got
		// to.
		if (lerpRoutine != null)
		{
			StopCoroutine(lerpRoutine);
		}
		lerpRoutine = StartCoroutine(LerpToItemIE(item, time));
	}

	private IEnumerator LerpToItemIE(Item item, float time)
	{
		// The step count assumes the current frame time holds: 0.75 s at 60 fps (deltaTime about
		// 0.0167) gives 45 steps, one per frame.
		int stepNumber = Mathf.RoundToInt(time / Time.deltaTime);
		// Each step moves every element by an equal share, so the total movement equals the
		// target's distance to centre.
		float step = (0f - item.rect.localPosition.y) / (float)stepNumber;
		for (int j = 0; j < stepNumber; j++)
		{
			for (int i = 0; i < items.Count; i++)
			{
				RectTransform rect = items[i].rect;
				Vector3 p = rect.localPosition + new Vector3(0f, step);
				// Wrap thresholds sit half an element beyond minY/maxY. A jump of maxY - minY +
				// elementHeight is one full cycle (five elements 100 apart give 500), so spacing
				// is kept.
				if (p.y > maxY + elementHeight / 2f)
				{
					p.y -= maxY - minY + elementHeight;
				}
				else if (p.y < minY - elementHeight / 2f)
				{
					p.y += maxY - minY + elementHeight;
				}
				rect.localPosition = p;
				ScaleItem(i);
			}
			yield return null;
		}
		// Set only after the last step, so a cancelled lerp never locks.
		SelectedIndex = items.IndexOf(item);
	}

	private void LockToCenterItem()
	{
		// Picks the element with the smallest absolute y; on a tie the earlier element is kept.
		Item closest = items[0];
		foreach (Item candidate in items)
		{
			if (Mathf.Abs(candidate.rect.localPosition.y) < Mathf.Abs(closest.rect.localPosition.y))
			{
				closest = candidate;
			}
		}
		LerpToItem(closest, 0.25f);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Clearing the wrap offsets lets the next drag start cleanly from the positions captured
		// then.
		mouseStartPointLocal = Vector2.zero;
		for (int i = 0; i < items.Count; i++)
		{
			items[i].offsetModifier = 0f;
		}
		LockToCenterItem();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!IsInteractible)
		{
			return;
		}
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out localPoint);
		// Only vertical movement counts, scaled by sensitivity: a 40-unit upward drag at
		// sensitivity 0.5 moves every element 20 units.
		Vector3 dragOffset = localPoint - mouseStartPointLocal;
		dragOffset = new Vector3(0f, dragOffset.y);
		dragOffset *= sensitivity;
		for (int i = 0; i < items.Count; i++)
		{
			Vector3 position = initialItemPositions[i] + dragOffset;
			// The check uses the element's previous position, so a wrap takes effect one drag
			// event after the element crosses the edge; offsetModifier keeps the jump for the rest
			// of the drag.
			if (items[i].rect.localPosition.y > maxY)
			{
				items[i].offsetModifier -= maxY - minY + elementHeight;
			}
			else if (items[i].rect.localPosition.y < minY)
			{
				items[i].offsetModifier += maxY - minY + elementHeight;
			}
			items[i].rect.localPosition = position + new Vector3(0f, items[i].offsetModifier);
			ScaleItem(i);
		}
	}

	private void ScaleItem(int index)
	{
		float yMax = viewport.rect.yMax;
		float yMin = viewport.rect.yMin;
		// Distance from centre as a fraction of the viewport's half-height, clamped to 0..1; with
		// half-height 150, itemScale 0.5 and y = 75, the fraction is 0.5 and the y scale 0.75.
		float edgeFraction = Mathf.Clamp(Mathf.Abs(0f - items[index].rect.localPosition.y / ((yMax - yMin) / 2f)), 0f, 1f);
		float scaleY = 1f - (1f - itemScale) * edgeFraction;
		items[index].rect.localScale = new Vector3(1f, scaleY);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (IsInteractible)
		{
			// When the wheel isn't interactible nothing is captured, and OnDrag returns early as
			// well.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out mouseStartPointLocal);
			initialItemPositions = new Vector3[items.Count];
			for (int i = 0; i < items.Count; i++)
			{
				initialItemPositions[i] = items[i].rect.localPosition;
			}
		}
	}
}
