/*
 * One row of the shop grid (ShopController): AddItemToRow takes a tile as its child, gives it its
 * product id and badge, and UpdateLayout lines the tiles up in the order they were added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopListRow : MonoBehaviour
{
	private readonly List<ShopListItem> items = new List<ShopListItem>();

	public IList<ShopListItem> Items
	{
		get
		{
			return items.AsReadOnly();
		}
	}

	public void AddItemToRow(ShopListItem item, string iapId, BadgeType badge)
	{
		// false keeps the tile's own local layout values under the row.
		item.transform.SetParent(transform, false);
		item.SetIapId(iapId);
		item.EnableBadge(badge);
		items.Add(item);
	}

	public void UpdateLayout()
	{
		items.RemoveAll(item => item == null);
		for (int i = 0; i < items.Count; i++)
		{
			items[i].transform.SetSiblingIndex(i);
		}

		RectTransform rectTransform = transform as RectTransform;
		if (rectTransform != null)
		{
			LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
		}
	}
}
