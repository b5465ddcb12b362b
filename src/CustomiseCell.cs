/*
 * Shows one cafe item's sprite in a UI cell, with a marker for selection and one for the locked
 * state, and ties the cell to whichever slot component sits above the given slot object. Configure
 * must run first: it stores the item, slot lookups and controller, then sets visibility and the
 * sprite. A click sends unlocked items, and locked Brireza or Shopkin items, to the controller,
 * while other locked items open the store panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomiseCell : MonoBehaviour
{
	[SerializeField] private GameObject selectedItem;
	[SerializeField] private GameObject lockedItem;
	[SerializeField] private Image image;

	private bool selected;
	private bool unlocked;

	private CafeObject item;
	private FurnitureSlot furnitureSlot;
	private BrirezaSlot brirezaSlot;
	private CallaRixlot callaRixlot;
    private CafeController controller;

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
            // Assigning through the property keeps the selection marker in step with the flag.
            selectedItem.SetActive(selected);
        }
    }

	public void Configure(CafeObject item, GameObject slot, bool selected, bool unlocked, CafeController controller)
	{
		this.item = item;
        // Any of these three lookups may be null, and CellSelected tries brireza, then calla, then
        // falls back to furniture.
        this.furnitureSlot = slot.GetComponentInParent<FurnitureSlot>();
        this.brirezaSlot = slot.GetComponentInParent<BrirezaSlot>();
        this.callaRixlot = slot.GetComponentInParent<CallaRixlot>();
        Selected = selected;
		this.unlocked = unlocked;
        this.controller = controller;
        UpdateStatus();
        image.sprite = item.Sprite;
	}

	void OnEnable()
	{
		if (item != null)
		{
			image.sprite = item.Sprite;
		}
	}

    void OnDisable()
    {
        // The sprite is cleared before unloading, and OnEnable reassigns it from the item once
        // configured.
        image.sprite = null;
        if (item != null)
        {
            item.UnloadSprite();
        }
    }
    
    private void UpdateStatus()
    {   
        // A hidden item's cell stays active only when unlocked.
        gameObject.SetActive(!item.IsHidden || unlocked);
		lockedItem.SetActive (!unlocked);

		// Cells under brireza or calla slots never show the lock marker.
		if (brirezaSlot != null || callaRixlot != null)
		{
			lockedItem.SetActive(false);
		}
    }
    
    public void CellSelected()
    {
        Debug.Log(item.CafeObjectType);

		if (unlocked)
		{
			UpdateStatus();
			// Unlocked picks go to whichever slot this cell belongs to.
			if (brirezaSlot != null)
			{
				controller.ChangeSlot(brirezaSlot, item);
			}
			else if (callaRixlot != null)
			{
				controller.ChangeSlot(callaRixlot, item);
			}
			else
			{
				controller.ChangeSlot(furnitureSlot, item);
			}
		    Selected = true;
		}
		else
        {
			if (item.CafeObjectType == CafeObjectType.Brireza || item.CafeObjectType == CafeObjectType.Shopkin)
            {
                UpdateStatus();

                if (brirezaSlot != null)
                {   
                   controller.ChangeSlot(brirezaSlot, item);
                }
                else if (callaRixlot != null)
                {
                    controller.ChangeSlot(callaRixlot, item);
                }

                Selected = true;
            }
            else
            {
               CafeItemStorePanel itemStorePanel = Singleton<PanelManager>.Instance.GetPanel<CafeItemStorePanel>();
               // The index is the type's enum value minus one, so a value of 3 opens index 2.
               itemStorePanel.Index = (int) item.CafeObjectType - 1;
               itemStorePanel.Show();
            }
        }
    }
}
