/*
 * Sends the Escape key, which Android uses for its back button, to one navigation button once per
 * enable, unless a listed child screen is open.
 */
using UnityEngine;

public class UI_Close_On_Android_Back : MonoBehaviour {

	[SerializeField]
	private UI_Navigation_Button backNavButton;

	[SerializeField]
	private GameObject[] childScreenWithBackButtons;
	
	/// <summary>
	/// Blocks repeat clicks until re-enabled or the flag is cleared.
	/// </summary>
	private bool triggered = false;
	private void OnEnable()
	{
		triggered = false;
	}
	
	public void DisableTrigger()
	{
		triggered = true;
	}
	
	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) && !triggered) {
			if(IsChildOpen()) return;
			backNavButton.OnPointerClick(true);
			triggered = true;
		}
	}
	
	public bool IsChildOpen()
	{
		foreach (GameObject childObj in childScreenWithBackButtons)
		{
			if(childObj.activeInHierarchy) return true;
		}
		
		return false;
	}
}
