/*
 * Opens and closes the decoration tray by setting OpenMe and CloseMe triggers on a background
 * Animator and on the frosting or topping item Animators.
 */
using UnityEngine;

public class CupcakeUILeftTray : MonoBehaviour {
	[SerializeField]
	private Animator    trayBG;

	[SerializeField]
	private Animator[]  frostingTrayItems;

	[SerializeField]
	private Animator[]  toppingTrayItems;

	public enum TrayType
	{
		FROSTING,
		TOPPING
	}

	/// <summary>
	/// Only the item set that matches trayType gets the open trigger; the background opens either
	/// way.
	/// </summary>
	public void ShowTray( CupcakeUILeftTray.TrayType trayType )
	{
		if(trayType == CupcakeUILeftTray.TrayType.FROSTING)
		{
			foreach(Animator tEntity in frostingTrayItems)
			{
				// Clears any CloseMe still pending from an earlier CloseTray, so it cannot fire
				// after OpenMe and shut the items again.
				tEntity.ResetTrigger("CloseMe");
				tEntity.SetTrigger("OpenMe");
			}
		}    

		if(trayType == CupcakeUILeftTray.TrayType.TOPPING)
		{
			foreach(Animator tEntity in toppingTrayItems)
			{
				tEntity.ResetTrigger("CloseMe");
				tEntity.SetTrigger("OpenMe");
			}
		}
        
		trayBG.SetTrigger("OpenMe");
	}

	/// <summary>
	/// Sends CloseMe to both item sets whatever was open, so the caller doesn't need to know which
	/// tray is showing.
	/// </summary>
	public void CloseTray()
	{
		foreach(Animator tEntity in frostingTrayItems)
		{
			tEntity.SetTrigger("CloseMe");
		}

		foreach(Animator tEntity in toppingTrayItems)
		{
			tEntity.SetTrigger("CloseMe");
		}
        
		trayBG.SetTrigger("CloseMe");
	}

	void Start () 
	{
	
	}
	
	void Update () {
	
	}
}
