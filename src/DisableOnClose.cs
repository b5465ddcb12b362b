/*
 * Calls SetActive(false) on its own GameObject whenever this component is disabled.
 */
using UnityEngine;

public class DisableOnClose : MonoBehaviour
{
	private void OnDisable()
	{
		base.gameObject.SetActive(false);
	}
}
