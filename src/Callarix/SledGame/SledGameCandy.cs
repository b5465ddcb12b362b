/*
 * Shows one randomly chosen candy model at start. On contact with a Sled it reports the pickup to
 * the sled and the controller, then deactivates so it can't be collected twice.
 */
using UnityEngine;


namespace Callarix.SledGame
{
	public class SledGameCandy : MonoBehaviour
	{
		[SerializeField] private GameObject[] candies;

		private MeshRenderer meshRenderer;

		private void Start ()
		{
			int candyToShow = Random.Range(0, candies.Length);
			for (int i = 0; i < candies.Length; i++)
			{
				candies[i].SetActive(i == candyToShow);
			}
		}

		protected void OnTriggerEnter2D (Collider2D col)
		{
			Sled sled = col.GetComponent<Sled>();
			if (sled != null)
			{
				sled.OnCollectGift();
				SledGameController.Instance.OnCollectPickup(transform.position);
				gameObject.SetActive(false);
			}
		}
	}
}
