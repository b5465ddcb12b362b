/*
 * Provides editor context-menu actions. SpawnMC instantiates the assigned master controller
 * prefab. FindReplace collects all descendants before changing anything, then gives each one that
 * has a Button a new parent GameObject. That parent copies the button's local position and size,
 * is named <name>_NavButton, and gets a UI_Navigation_Button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReplaceWithNavButton : MonoBehaviour {

	[SerializeField]
	private GameObject masterController;

	[ContextMenu("SpawnMC")]
	public void SpawnMC()
	{
		Instantiate (masterController);
	}
	[ContextMenu("Replace Nav Controllers with Nav Buttons")]
	public void FindReplace()
	{
		Debug.Log ("Searching...");
		// The full list is built first, so reparenting buttons below does not disturb the search.
		List<GameObject> allObjects = GetAllChildren(this.gameObject);
		List<Button> allNavControllers = new List<Button>();
		Debug.Log ("Searching... " + allObjects.Count + " child objects");
		foreach (GameObject go in allObjects) 
		{
			if (go.GetComponent<Button> () != null) 
			{
				allNavControllers.Add (go.GetComponent<Button> ());
			}

		}
		Debug.Log ("Found " + allNavControllers.Count + " controllers");
		foreach (Button btn in allNavControllers) 
		{
			Debug.Log ("Found " + btn.name);

			GameObject go = new GameObject ();
			go.transform.parent = btn.transform.parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = btn.transform.localPosition;
			RectTransform rectTransform = go.AddComponent<RectTransform> ();
			go.name = btn.name + "_NavButton";
			rectTransform.sizeDelta = btn.GetComponent<RectTransform> ().sizeDelta;
			// The default SetParent keeps the button's world position inside its new wrapper.
			btn.transform.SetParent (go.transform);
			UI_Navigation_Button newButton = go.AddComponent<UI_Navigation_Button> ();
		}

		Debug.Log ("Searching complete");
	}
	/// <summary>
	/// Recursive and depth-first: each child's descendants are added before the child itself, and
	/// the root is not included.
	/// </summary>
	List<GameObject> GetAllChildren(GameObject root)
	{
		List<GameObject> listToReturn = new List<GameObject>();
		foreach(Transform child in root.transform)
		{
			listToReturn.AddRange(GetAllChildren(child.gameObject));
			listToReturn.Add(child.gameObject);
		}
		return listToReturn;
	}
}
