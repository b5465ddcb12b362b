/*
 * Emits the given number of particles, one by default, from every ParticleSystem in the array,
 * each getting the full amount.
 */
using UnityEngine;

public class ParticleEmitMultiple : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] particleSystems;

	public void EmitParticle( int amount = 1 )
	{
		foreach( ParticleSystem psystem in particleSystems )
		{
			psystem.Emit( amount );
		}
	}
}
