/*
 * Places a pickup at a random spot in the arena and moves it somewhere else each time it is
 * collected. Listeners are told after every move, so characters aiming at it can choose a new
 * target.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Callarix.ItemHunt
{
	public class ItemHuntCollectable : MonoBehaviour
	{
		[SerializeField] private Transform appearEffect;
		[SerializeField] private Transform collectEffect;
		public LayerMask mask;

		private UnityEvent onCollectedListener = new UnityEvent();

		protected void Start()
		{
			Move();
		}

		public void Register(UnityAction action)
		{
			onCollectedListener.AddListener(action);
		}

		public void UnRegister(UnityAction action)
		{
			onCollectedListener.RemoveListener(action);
		}

		/// <summary>
		/// Disable, move and re-enable all happen in this one call, and listeners fire inside Move
		/// while the object is still disabled.
		/// </summary>
		public void OnCollected()
		{
			// Collect effect
			Instantiate(collectEffect, transform.position, Quaternion.identity);

			// Disable
			this.gameObject.SetActive(false);

			// Move
			Move();

			// Enable
			this.gameObject.SetActive(true);

			// Appear effect
			Instantiate(appearEffect, transform.position, Quaternion.identity);
		}

		protected void Move()
		{
			// Move to random position
			Vector3 newPos = new Vector3(Random.Range(-ItemHuntController.Instance.arenaSize, ItemHuntController.Instance.arenaSize), transform.position.y, Random.Range(-ItemHuntController.Instance.arenaSize, ItemHuntController.Instance.arenaSize));
			RaycastHit hit;
			// Up to ten tries: a sphere of radius 4 is cast down from 20 units above the spot, and
			// a hit within 25 units rerolls the spot. If all ten tries hit, the spot rolled last
			// is used without a check.
			for(int i = 0; i < 10; ++i) {
				// Raycast down to keep off rails and objects
				if(Physics.SphereCast(newPos + new Vector3(0, 20, 0), 4, Vector3.down, out hit, 25)) {
					newPos = new Vector3(Random.Range(-ItemHuntController.Instance.arenaSize, ItemHuntController.Instance.arenaSize), transform.position.y, Random.Range(-ItemHuntController.Instance.arenaSize, ItemHuntController.Instance.arenaSize));
				} else {
					break;
				}
			}

			transform.position = newPos;

			// This also runs from Start, so listeners hear about the first placement too.
			onCollectedListener.Invoke();
		}
	}
}
