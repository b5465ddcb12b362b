/*
 * Implements a vertical, looping picker wheel for Unity UI. Option labels are instantiated under
 * the transform's second child and stacked one element height apart; Initialise then adds the
 * default option, derives the spacing and wrap bounds, and lets Update wrap, rescale and re-space
 * the items each frame. Dragging moves every item from positions captured at drag start, and
 * releasing snaps the nearest item to the middle with a DOTween move, records it as selected and
 * reports its name through ValueChanged. Elements can only be added before Initialise, or after
 * Reset clears the list. A second component keeps a UI_CustomDropDown showing the current
 * localisation language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollWheel : MonoBehaviour, IEndDragHandler, IDragHandler, IBeginDragHandler
{

    public Transform elementPrefab;

    /// <summary>
    /// Items in wheel order; selectedIndex indexes this list, and EnforceLayout treats it as a
    /// ring.
    /// </summary>
    private List<Item> items;
    /// <summary>
    /// Wrap bounds set in Initialise. Because elementHeight is negative, minY ends up as the upper
    /// bound and maxY as the lower one: five items 30 apart give maxY = middle - 90 and minY =
    /// middle + 90.
    /// </summary>
    private float minY;
    private float maxY;

    private Vector2 mouseStartPointLocal = Vector2.zero;

    private RectTransform rectTransform;

    /// <summary>
    /// Snapshot taken in OnBeginDrag; OnDrag rebuilds every position from it rather than adding
    /// per-event deltas.
    /// </summary>
    private Vector3[] itemInitialPositions;
    public bool Initialised { get; private set; }

    /// <summary>
    /// Local y at which an item sits level with the wheel's origin, the negation of the item
    /// container's local y.
    /// </summary>
    private float middle;
    /// <summary>
    /// Signed spacing between consecutive items, negative because later items are placed lower.
    /// </summary>
    private float elementHeight;

    /// <summary>
    /// Scale falloff for ScaleItem: 1 turns squashing off, lower values squash items more the
    /// farther they are from the middle.
    /// </summary>
    public float scalingModifier = 1f;

    private int framesSinceEnforcedLayout = 0;

    public float sensitivity = 0.5f;

    /// <summary>
    /// Raised by LockToItem with GetSelectedOptionName(), so the default option arrives as
    /// "default".
    /// </summary>
    public Action<string> ValueChanged;
    int selectedIndex;

    private bool locking;

    void Awake()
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

    /// <summary>
    /// Appends an option one slot below the last; ignored once Initialised. name becomes the
    /// GameObject name used for lookups and falls back to the title.
    /// </summary>
    public void AddElement(string title, float elementHeight = 30, string name = "")
    {
        AddElementInternal(title, elementHeight, -1, name);
    }

    /// <summary>
    /// Height of the last added element, reused by Initialise for the default option.
    /// </summary>
    float lastSuppliedElementHeight = 30;
    string defaultOption = "All";

    /// <summary>
    /// Returns null and adds nothing while Initialised.
    /// </summary>
    Item AddElementInternal(string title, float elementHeight, int insertAt = -1, string name = "")
    {
        if (Initialised)
        {
            return null;
        }

        lastSuppliedElementHeight = elementHeight;

        // Covers calls made before Awake has run, which would otherwise hit a null list.
        if (items == null)
        {
            Awake();
        }

        // The prefab needs TextMeshProUGUI and RectTransform components.
        RectTransform newItem = Instantiate(elementPrefab, transform.GetChild(1).transform).GetComponent<RectTransform>();

        newItem.GetComponent<TextMeshProUGUI>().text = title;
        newItem.name = name == string.Empty ? title : name;

        Item item = new Item(newItem.GetComponent<RectTransform>());
        if (item.rect == null)
        {
            Debug.LogError("Rect is null for " + title);
            return null;
        }
        // Positions are offset by the container's y so the first item sits at the wheel origin;
        // with height 30 and three items already, the new one lands at -containerY - 90.
        if (insertAt == -1)
        {
            item.rect.localPosition =
                new Vector3(item.rect.localPosition.x,
                            -item.rect.parent.localPosition.y - (items.Count * elementHeight));
        }
        else
        {
            item.rect.localPosition =
                new Vector3(item.rect.localPosition.x,
                            -item.rect.parent.localPosition.y - (insertAt * elementHeight));
            // Pushes every item from insertAt onward down one slot before the new item joins the
            // list, keeping the stack evenly spaced.
            for (int i = insertAt; i < items.Count; i++)
            {
                Item listItem = items[i];
                listItem.rect.localPosition -= new Vector3(0, elementHeight, 0);
                items[i] = listItem;
            }
        }

        if (insertAt == -1)
        {
            items.Add(item);
        }
        else
        {
            items.Insert(insertAt, item);
        }

        return item;
    }

    /// <summary>
    /// Adds the default option, then derives spacing and bounds from the stacked items, so every
    /// other option must already be added. With insertAtMiddle and four existing items, the default
    /// goes in at index 4 / 2 + 1 = 3.
    /// </summary>
    public void Initialise(string defaultOption, bool insertAtMiddle = false, string name = "")
    {
        Initialised = false;

        // This stores the default item's name (the title when name is empty), so the "default"
        // mapping in GetSelectedOptionName and ScrollTo matches by name.
        this.defaultOption = name == string.Empty ? defaultOption : name;

        Item defaultItem = AddElementInternal(defaultOption, lastSuppliedElementHeight, insertAtMiddle ? (items.Count / 2) + 1 : -1, name);
        // GetMaxItem and GetMinItem only compare middle - y, so they return the highest and lowest
        // items whatever middle currently holds.
        float maxY = GetMaxItem().rect.localPosition.y;
        float minY = GetMinItem().rect.localPosition.y;
        // Items from 0 down to -120 across five entries give (-120 - 0) / 4 = -30.
        elementHeight = (minY - maxY) / (items.Count - 1);

        middle = -transform.GetChild(1).transform.localPosition.y;
        // The bounds span the stack plus one slot on each side: half of -120 is -60, so maxY =
        // middle - 90 and minY = middle + 90, a range of 180.
        this.maxY = middle + ((minY - maxY) / 2) + elementHeight;
        this.minY = middle - ((minY - maxY) / 2) - elementHeight;

        Initialised = true;

        CenterItems();

        // Forces a spacing pass after each wrap check, even for items far from the middle.
        for (int i = 0; i < items.Count; i++)
        {
            Item item = items[i];
            CheckForOverflows(ref item);
            items[i] = item;

            EnforceLayout(true);
        }

        StartCoroutine(AfterInitialise(defaultItem));
    }

    /// <summary>
    /// Waits one frame, then scrolls the default option to the middle with modifier 2, which
    /// doubles both the step size and the stop tolerance.
    /// </summary>
    IEnumerator AfterInitialise(Item defaultItem)
    {
        yield return null;
        locking = true;
        ScrollToItem(defaultItem, 0, 2);
    }

    /// <summary>
    /// A copy is iterated because items shrinks inside the loop; afterwards elements can be added
    /// and Initialise called again.
    /// </summary>
    public void Reset()
    {
        foreach (Item i in items.ToList())
        {
            Destroy(i.rect.gameObject);
            items.Remove(i);
        }

        Initialised = false;
    }

    /// <summary>
    /// Returns "default" before initialisation or when the selected item's name equals the stored
    /// default name.
    /// </summary>
    public string GetSelectedOptionName()
    {
        if (!Initialised)
        {
            return "default";
        }

        string ret = items[selectedIndex].rect.name;

        return ret == defaultOption ? "default" : ret;
    }

    public int GetSelectedOptionNum()
    {
        if (!Initialised)
        {
            return -1;
        }

        return selectedIndex;
    }

    /// <summary>
    /// Instantly locks the item nearest the midpoint between the top and bottom items. With an even
    /// count, two items tie, and the strict comparison keeps the earlier one in list order.
    /// </summary>
    void CenterItems()
    {
        Debug.Log("Centering items");

        Item maxItem = GetMaxItem();
        Item minItem = GetMinItem();

        float targetY = maxItem.rect.localPosition.y + ((minItem.rect.localPosition.y - maxItem.rect.localPosition.y) / 2);

        Item closestItem = items[0];
        foreach (Item item in items)
        {
            if (DistanceFrom(item, targetY) < DistanceFrom(closestItem, targetY))
            {
                closestItem = item;
            }
        }

        LockToItem(closestItem, true);
    }

    float DistanceFrom(Item item, float yCoord)
    {
        return Mathf.Abs(yCoord - item.rect.localPosition.y);
    }

    Item GetMaxItem()
    {
        if (items == null || items.Count == 0)
        {
            Debug.LogError("Cannot get max item.");
        }

        Item maxItem = items[0];
        foreach (Item item in items)
        {
            if (OffsetFromCenter(item) < OffsetFromCenter(maxItem))
            {
                maxItem = item;
            }
        }

        return maxItem;
    }

    Item GetMinItem()
    {
        Item minItem = items[0];
        foreach (Item item in items)
        {
            if (OffsetFromCenter(item) > OffsetFromCenter(minItem))
            {
                minItem = item;
            }
        }

        return minItem;
    }

    float DistanceBetween(float y1, float y2)
    {
        return Mathf.Abs(y1 - y2);
    }

    /// <summary>
    /// Repairs spacing around the ring, checking each item against its previous and next
    /// neighbours. Unless forced, items more than 180 from the middle and over 20 from their
    /// previous neighbour are skipped.
    /// </summary>
    void EnforceLayout(bool force = false)
    {
        for (int i = 0; i < items.Count; i++)
        {
            int prev = i - 1;
            if (prev < 0)
            {
                prev = items.Count - 1;
            }
            float prevDistance = DistanceBetween(items[prev].rect.localPosition.y, items[i].rect.localPosition.y);
            if (Mathf.Abs(items[i].rect.localPosition.y - middle) > 180 && prevDistance > 20 && !force)
            {
                continue;
            }

            // Too close to the previous item: move one slot below it, since adding the negative
            // elementHeight moves down.
            if (prevDistance < Mathf.Abs(elementHeight))
            {
                Item listItem = items[i];
                listItem.rect.localPosition = items[prev].rect.localPosition + new Vector3(0, elementHeight);
                ScaleItem(ref listItem);
                items[i] = listItem;
            }

            int next = i + 1;
            if (next >= items.Count)
            {
                next = 0;
            }
            float nextDistance = DistanceBetween(items[i].rect.localPosition.y, items[next].rect.localPosition.y);
            // Too far from the next item, yet closer than half the ring (30 to 90 for six items 30
            // apart): move one slot above it. Larger gaps, such as the one between the last and
            // first items, are left alone.
            if (nextDistance > Mathf.Abs(elementHeight) && nextDistance < Mathf.Abs(elementHeight) * (items.Count / 2f))
            {
                Item listItem = items[i];
                listItem.rect.localPosition = items[next].rect.localPosition - new Vector3(0f, elementHeight);
                ScaleItem(ref listItem);
                items[i] = listItem;
            }
        }
    }

    /// <summary>
    /// Moves an item that passed one bound onto the other and adds the jump to offsetModifier, so
    /// OnDrag, which works from drag-start positions, keeps it on the new side. With bounds middle
    /// ± 90 and spacing -30, dropping below maxY moves the item to minY and adds 180 - 30 = 150.
    /// </summary>
    void CheckForOverflows(ref Item item)
    {
        bool changed = false;
        int direction = 1;
        float moduloOffset = 0;
        if (item.rect.localPosition.y < maxY)
        {
            moduloOffset = maxY - item.rect.localPosition.y;
            item.rect.localPosition = new Vector2(item.rect.localPosition.x, minY);
            changed = true;
            direction = 1;
        }
        else if (item.rect.localPosition.y > minY)
        {
            moduloOffset = minY - item.rect.localPosition.y;
            item.rect.localPosition = new Vector3(item.rect.localPosition.x, maxY);
            changed = true;
            direction = -1;
        }

        if (changed)
        {
            item.offsetModifier += direction * (minY - maxY + elementHeight);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!Initialised)
        {
            return;
        }

        for (int i = 0; i < items.Count; i++)
        {
            Item item = items[i];
            CheckForOverflows(ref item);
            ScaleItem(ref item);
            items[i] = item;
        }

        EnforceLayout();
    }

    /// <summary>
    /// Squashes height linearly with distance from the middle: range 180 and scalingModifier 0.5
    /// give 1 - 0.25 * (90 / 90) = 0.75 at a bound and 1 at the middle.
    /// </summary>
    void ScaleItem(ref Item item)
    {
        float range = minY - maxY;
        float offset = Mathf.Abs(middle - item.rect.localPosition.y);
        float percent = offset / (range / 2);
        item.rect.localScale = new Vector3(1, 1 - (Mathf.Pow(1 - scalingModifier, 2) * percent));
    }

    float OffsetFromCenter(Item item)
    {
        return middle - item.rect.localPosition.y;
    }

    /// <summary>
    /// The distance includes x, measured against (0, middle); the nearest item is tweened to the
    /// middle unless instalock is set.
    /// </summary>
    void LockToCenterItem(bool instalock = false)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }
        Item closestItem = items[0];
        foreach (Item item in items)
        {
            if (Vector3.Distance(closestItem.rect.localPosition, new Vector3(0, middle, 0)) >
                Vector3.Distance(item.rect.localPosition, new Vector3(0, middle, 0)))
            {
                closestItem = item;
            }
        }

        Debug.Log("ClosestItem: " + closestItem.rect.name);

        LockToItem(closestItem, instalock);
    }

    /// <summary>
    /// Enumerable.Single throws unless exactly one item has the mapped name.
    /// </summary>
    public void ScrollTo(string option)
    {
        string itemName = option == "default" ? defaultOption : option;
        Item item = items.Single(i => i.rect.name == itemName);
        ScrollToItem(item, 0, 1);
    }

    /// <summary>
    /// Shifts every item by the offset that centres the target, either at once or through a 0.1 s
    /// DOTween move per item. It then records the selection and raises ValueChanged, which in the
    /// tweened case fires before the items arrive.
    /// </summary>
    void LockToItem(Item item, bool instalock = false)
    {
        float offset = OffsetFromCenter(item);
        for (int i = 0; i < items.Count; i++)
        {
            Item listItem = items[i];
            if (instalock)
            {
                float yPos = listItem.rect.localPosition.y + offset;
                if (yPos < maxY)
                {
                    float mod = maxY - yPos;
                    yPos = minY + mod;
                }
                else if (yPos > minY)
                {
                    float mod = minY - yPos;
                    yPos = maxY + mod;
                }

                listItem.rect.localPosition = new Vector3(listItem.rect.localPosition.x, yPos);

                CheckForOverflows(ref listItem);
                EnforceLayout();

                // Item is a class, so IndexOf finds this same instance at index i.
                items[items.IndexOf(listItem)] = listItem;
            }
            else
            {
                locking = true;
                // OnLocked runs as each tween completes, so spacing is repaired as each item
                // lands.
                listItem.rect.DOLocalMoveY(listItem.rect.localPosition.y + offset, .1f).OnComplete(OnLocked).Play();
            }
        }

        if (instalock)
        {
            OnLocked();
        }
        selectedIndex = items.IndexOf(item);

        if (ValueChanged != null)
        {
            ValueChanged(GetSelectedOptionName());
        }
    }

    void ScrollToItem(Item item, float delay, float modifier = 1)
    {
        StartCoroutine(ScrollToItemIE(item, delay, modifier));
    }

    /// <summary>
    /// Moves all items together by ±|offset| * 0.7 * modifier * fixedDeltaTime per fixed update
    /// until the target is within 5 * modifier of the middle. It then waits 0.2 s and snaps with a
    /// tweened LockToItem. For example, offset 60, modifier 2 and fixedDeltaTime 0.02 give steps of
    /// 1.68 and stop within 10.
    /// </summary>
    IEnumerator ScrollToItemIE(Item item, float delay, float modifier)
    {
        yield return new WaitForSeconds(delay);

        float offset = OffsetFromCenter(item);

        locking = true;

        Vector3 targetPos = item.rect.localPosition + new Vector3(0, offset);

        while (Mathf.Abs(item.rect.localPosition.y - targetPos.y) > 5 * modifier)
        {
            float dif = 0;
            if (item.rect.localPosition.y > targetPos.y)
            {
                dif = -Mathf.Abs(offset);
            }
            else
            {
                dif = Mathf.Abs(offset);
            }

            foreach (Item i in items)
            {
                i.rect.localPosition = i.rect.localPosition + new Vector3(0, dif) * .7f * modifier * Time.fixedDeltaTime;
            }
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(0.2f);

        LockToItem(item);



        selectedIndex = items.IndexOf(item);
    }

    void OnLocked()
    {
        locking = false;
        EnforceLayout();
    }

    /// <summary>
    /// Wrap offsets are cleared because the next OnBeginDrag snapshot already includes any wraps.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        mouseStartPointLocal = Vector3.zero;
        for (int i = 0; i < items.Count; i++)
        {
            Item listItem = items[i];
            listItem.offsetModifier = 0;
            items[i] = listItem;
        }

        LockToCenterItem();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out mouseStartPointLocal);

        itemInitialPositions = new Vector3[items.Count];

        for (int i = 0; i < items.Count; i++)
        {
            itemInitialPositions[i] = items[i].rect.localPosition;
        }
    }

    /// <summary>
    /// Each item goes to its drag-start position plus vertical pointer travel times sensitivity,
    /// plus its wrap offset; dragging 100 units at sensitivity 0.5 moves items 50.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 newPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out newPoint);
        Vector2 difference = newPoint - mouseStartPointLocal;
        difference = new Vector2(0, difference.y); //since this is a vertical scroll wheel, we make sure lateral movement isn't considered
        difference *= sensitivity;

        for (int i = 0; i < items.Count; i++)
        {
            Vector3 newPos = itemInitialPositions[i] + (Vector3)difference;
            items[i].rect.localPosition = newPos + new Vector3(0, items[i].offsetModifier);
        }
    }

    /// <summary>
    /// Pairs an item's RectTransform with the wrap offset it has built up during the current drag.
    /// </summary>
    class Item
    {
        public RectTransform rect;
        public float offsetModifier;

        public Item()
        {
            rect = new RectTransform();
            offsetModifier = 0;
        }

        public Item(RectTransform rect)
        {
            this.rect = rect;
            offsetModifier = 0;
        }
    }
}

/// <summary>
/// Selects the current language by its index in the language list, so the drop-down's children must
/// follow the same order; selecting also fires the drop-down's callback.
/// </summary>
[RequireComponent(typeof(UI_CustomDropDown))]
public class SetDropDrownLanguageOnOpen : MonoBehaviour
{

    void OnEnable()
    {
        UI_CustomDropDown uic = GetComponent<UI_CustomDropDown>();

        var currentLanguage = LocalizationManager.CurrentLanguage;

        for (int i = 0; i < LocalizationManager.GetAllLanguages(true).Count; i++)
        {
            if (LocalizationManager.GetAllLanguages(true)[i] == currentLanguage)
            {
                uic.SetSelectedItem(i);
                break;
            }
        }
    }

}
