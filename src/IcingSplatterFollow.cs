/*
 * Each frame eases this object toward the followed object's x and z while keeping its own height;
 * with no target set, it stays put.
 */
using UnityEngine;

public class IcingSplatterFollow : MonoBehaviour 
{
    [SerializeField]
    private Transform followObject;

	void Update () 
    {
	    if (followObject != null)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(followObject.position.x, transform.position.y, followObject.position.z), Time.deltaTime * 2);
        }
	}
}
