/*
 * Emits a given number of particles, one by default, from a single serialized ParticleSystem.
 */
using UnityEngine;

public class ParticleEmit : MonoBehaviour {

	[SerializeField]
	private ParticleSystem particleSystem = null;

	public void EmitParticle( int amount = 1 )
	{
		particleSystem.Emit( amount );
	}
}
