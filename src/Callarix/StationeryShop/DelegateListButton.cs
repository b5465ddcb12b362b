/*
 * A list button whose click raises an Inspector-assigned UnityEvent, but only while this component
 * is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Callarix.StationeryShop
{
	public class DelegateListButton : GenericListButton
	{
		public UnityEvent onClickEvent;

		protected override void OnButtonClicked()
		{
			if (enabled)
			{
				onClickEvent.Invoke();
			}
		}
	}
}
