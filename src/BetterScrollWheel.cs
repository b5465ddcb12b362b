using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Vertical picker wheel that wraps items between minY and maxY and scales them towards the
/// viewport edges.
/// </summary>
public class BetterScrollWheel : MonoBehaviour, IEndDragHandler, IEventSystemHandler, IDragHandler, IBeginDragHandler
{
	private class Item
	{
		public RectTransform rect;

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
			// An empty label falls back to the name.
			this.label = ((label == string.Empty) ? name : label);
			this.rect.name = name;
			((TMP_Text)rect.GetComponent<TextMeshProUGUI>()).text = this.label;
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

	private float minY;

	private float maxY;

	private RectTransform rectTransform;

	private Vector2 mouseStartPointLocal = Vector2.zero;

	private Vector3[] initialItemPositions;

	private Item defaultItem;

	private int selectedIndex;

	private Coroutine lerpRoutine;

	public bool Initialised { get; private set; }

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
		// No elements can be added after Initialise; the call then returns null.
		if (Initialised)
		{
			return null;
		}
		if (items == null || rectTransform == null)
		{
			// Allows adding elements before Awake has run.
			Awake();
		}
		RectTransform component = UnityEngine.Object.Instantiate(elementPrefab, viewport).GetComponent<RectTransform>();
		Item item = new Item(component, name, label);
		if (insertionIndex == -1)
		{
			item.rect.localPosition = new Vector3(item.rect.localPosition.x, (float)(-items.Count) * elementHeight);
			items.Add(item);
		}
		else
		{
			item.rect.localPosition = new Vector3(item.rect.localPosition.x, (float)(-insertionIndex) * elementHeight);
			for (int i = insertionIndex; i < items.Count; i++)
			{
				// Shifts items from the insertion point downwards to make room.
				items[i].rect.localPosition = new Vector3(items[i].rect.localPosition.x, item.rect.position.y + (float)(i - insertionIndex) * elementHeight);
			}
			items.Insert(insertionIndex, item);
		}
		return item;
	}

	/// <summary>
	/// The default item is added last, so at least this one item always exists; the y range is half
	/// the span from first to last, e.g. 5 items 100 apart give maxY 200 and minY -200.
	/// </summary>
	public void Initialise(string name, string label = "", bool insertAtMiddle = false)
	{
		Item item = AddElementInternal(name, label);
		defaultItem = item;
		float y = items[0].rect.localPosition.y;
		float y2 = items[items.Count - 1].rect.localPosition.y;
		float num = Mathf.Abs(y2 - y);
		maxY = num / 2f;
		minY = (0f - num) / 2f;
		Initialised = true;
		CenterItems();
		LockToItem(item);
	}

	private void LockToItem(Item targetItem)
	{
		float num = 0f - targetItem.rect.localPosition.y;
		for (int i = 0; i < items.Count; i++)
		{
			float num2 = items[i].rect.localPosition.y + num;
			// Moves items that leave the range round to the other end of the wheel.
			num2 = ((!(num2 >= maxY)) ? ((!(num2 <= minY)) ? num2 : (num2 + (maxY - minY - elementHeight))) : (num2 - (maxY - minY + elementHeight)));
			items[i].rect.localPosition = new Vector3(items[i].rect.localPosition.x, num2);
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
		// Only the first item with the name is used; an unknown name does nothing.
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
		// Moves the list so its middle sits at y = 0.
		float num = (items[0].rect.localPosition.y - items[items.Count - 1].rect.localPosition.y) / 2f;
		float y = num;
		foreach (Item item in items)
		{
			RectTransform rect = item.rect;
			rect.localPosition += new Vector3(0f, y);
		}
	}

	private void LerpToItem(Item item, float time)
	{
		if (lerpRoutine != null)
		{
			StopCoroutine(lerpRoutine);
		}
		lerpRoutine = StartCoroutine(LerpToItemIE(item, time));
	}

	private IEnumerator LerpToItemIE(Item item, float time)
	{
		// Step count depends on the current frame time, e.g. 0.75 s at 60 fps gives 45 steps.
		int stepNumber = Mathf.RoundToInt(time / Time.deltaTime);
		float step = (0f - item.rect.localPosition.y) / (float)stepNumber;
		for (int j = 0; j < stepNumber; j++)
		{
			for (int i = 0; i < items.Count; i++)
			{
				RectTransform rect = items[i].rect;
				Vector3 p = rect.localPosition + new Vector3(0f, step);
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
		SelectedIndex = items.IndexOf(item);
	}

	/// <summary>
	/// Picks the item nearest the centre, y = 0, and snaps to it.
	/// </summary>
	private void LockToCenterItem()
	{
		Item item = items[0];
		foreach (Item item2 in items)
		{
			if (Mathf.Abs(item2.rect.localPosition.y) < Mathf.Abs(item.rect.localPosition.y))
			{
				item = item2;
			}
		}
		LerpToItem(item, 0.25f);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Clears wrap offsets so the next drag starts from fresh positions.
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
		// Positions come from the drag start captured in OnBeginDrag, and items wrap by
		// accumulated offsetModifier.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out localPoint);
		Vector3 vector = localPoint - mouseStartPointLocal;
		vector = new Vector3(0f, vector.y);
		vector *= sensitivity;
		for (int i = 0; i < items.Count; i++)
		{
			Vector3 vector2 = initialItemPositions[i] + vector;
			if (items[i].rect.localPosition.y > maxY)
			{
				items[i].offsetModifier -= maxY - minY + elementHeight;
			}
			else if (items[i].rect.localPosition.y < minY)
			{
				items[i].offsetModifier += maxY - minY + elementHeight;
			}
			items[i].rect.localPosition = vector2 + new Vector3(0f, items[i].offsetModifier);
			ScaleItem(i);
		}
	}

	private void ScaleItem(int index)
	{
		float yMax = viewport.rect.yMax;
		float yMin = viewport.rect.yMin;
		// Distance from the centre as a fraction of half the viewport height, clamped to 0..1; an
		// item on an edge gets itemScale.
		float num = Mathf.Clamp(Mathf.Abs(0f - items[index].rect.localPosition.y / ((yMax - yMin) / 2f)), 0f, 1f);
		float num2 = 1f - (1f - itemScale) * num;
		items[index].rect.localScale = new Vector3(1f, num2);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (IsInteractible)
		{
			RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out mouseStartPointLocal);
			initialItemPositions = new Vector3[items.Count];
			for (int i = 0; i < items.Count; i++)
			{
				initialItemPositions[i] = items[i].rect.localPosition;
			}
		}
	}
}
