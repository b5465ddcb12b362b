/*
 * Adds playback of a chosen clip; soundNumber must be a valid index into ingredientSounds.
 */
using UnityEngine;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientEgg : CupcakeIngredientDryWet {
		[SerializeField] private AudioClip[] ingredientSounds;
	
		public void PlaySoundNumber(int soundNumber) {
			AudioController.Instance.PlayOneShotClip(ingredientSounds[soundNumber],false,1f,0f);
		}
	}
}
