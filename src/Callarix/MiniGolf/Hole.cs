/*
 * When a Player-tagged collider enters the hole, it is hidden, the sink particle and sound play,
 * and MiniGolfController.SunkBall is called.
 */
using TorvaRa;
using UnityEngine;

namespace Callarix.MiniGolf {
	public class Hole : MonoBehaviour {
		[SerializeField]
		private AudioClip sinkSound;

		[SerializeField]
		private GameObject particle;
		private void OnTriggerEnter(Collider collided) {
			if (collided.CompareTag("Player")) {
				collided.gameObject.SetActive(false);

				particle.SetActive(true);
				MKAudioManager.Play(sinkSound);
				MiniGolfController.Instance.SunkBall();
			}
		}
	}
}
