/*
 * Pairs a paused AudioSource with a start volume.
 */
using UnityEngine;

namespace TorvaRa
{
	internal struct PausedAudio
	{
		public AudioSource audioSource;
		public float startVolume;
	}
}
