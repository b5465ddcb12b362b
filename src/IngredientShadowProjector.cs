/*
 * Makes a projected shadow follow an object at a fixed offset, pointing straight down, and
 * switches it with that object's active state.
 */
using UnityEngine;

public class IngredientShadowProjector : MonoBehaviour {
	
	[SerializeField] private Transform followObject;
	private Vector3 offset;

	private Projector projector;
	
	void Start () {
		projector = GetComponent<Projector>();
		if(SystemInfo.graphicsDeviceVendor == "NVIDIA Corporation" || SystemInfo.graphicsDeviceVendor.Equals("NVIDIA Corporation"))
		{
			// Destroy takes effect at the end of the frame, so the rest of Start still runs.
			Destroy(gameObject);
		}

		if(followObject == null)
		{
			// When none is assigned, it falls back to the parent object as its target.
			followObject = transform.parent;
		}
		offset = followObject.transform.position - transform.position;

		// The offset is taken while still a child; unparenting afterwards keeps the shadow from
		// inheriting the target's rotation and scale.
		transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
		if(followObject == null || followObject.gameObject == null)
		{
			Destroy(gameObject);
			return;
		}
		SetOn();
		transform.position = followObject.transform.position - offset;

		// Euler x of 90 turns the forward axis to point down, so the projection falls on the
		// ground below.
		transform.eulerAngles = new Vector3(90, 0, 0);
	}

	public void SetOn()
	{
		if(followObject == null || followObject.gameObject == null)
		{
			return;
		}
		if(projector==null)
		{
			// With no Projector component, the whole GameObject is toggled instead.
			gameObject.SetActive(followObject.gameObject.activeInHierarchy);
		}else
		{
			projector.enabled = followObject.gameObject.activeInHierarchy;
		}
	}

	public void RemoveShadowProjector()
	{
		Destroy(gameObject);
	}
}
