/*
 * Turns a click detected by the base button into a serialized UnityEvent, fired only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;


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
