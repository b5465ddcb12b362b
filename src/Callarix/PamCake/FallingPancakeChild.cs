/*
 * Relays 2D trigger events from a child collider to the FallingPancake found in its parents.
 */
using UnityEngine;

namespace Callarix.PamCake
{
	public class FallingPancakeChild : MonoBehaviour
	{
		private FallingPancake pancake;
		
		private void Start()
		{
			pancake = GetComponentInParent<FallingPancake> ();
		}
		
		private void OnTriggerEnter2D( Collider2D other)
		{
			pancake.OnTriggerEnter2D(other);
		}
		/// <summary>
		/// Stay events are also sent to OnTriggerEnter2D, so the parent handles every frame of
		/// overlap as a fresh enter.
		/// </summary>
		private void OnTriggerStay2D( Collider2D other)
		{
			pancake.OnTriggerEnter2D(other);
		}
	}
}
