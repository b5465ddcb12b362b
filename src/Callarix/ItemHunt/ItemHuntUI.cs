/*
 * Buttons on the character-select panel. Each one picks a fixed character index from 0 to 3 on the
 * controller, which starts the countdown, and then plays the panel's Close animation.
 */
using UnityEngine;
using UnityEngine.UI;
using TorvaRa;

namespace Callarix.ItemHunt
{
	public class ItemHuntUI : InGameUI
	{
		[SerializeField] private Animator animator;			// Panel animator

		public void SelectCupcakeChic()
		{
			ItemHuntController.Instance.PickCharacter(0);
			animator.SetTrigger("Close");
		}

		public void SelectCheekyChocolate()
		{
			ItemHuntController.Instance.PickCharacter(1);
			animator.SetTrigger("Close");
		}

		public void SelectGoogyEgg()
		{
			ItemHuntController.Instance.PickCharacter(2);
			animator.SetTrigger("Close");
		}

		public void SelectToniTopper()
		{
			ItemHuntController.Instance.PickCharacter(3);
			animator.SetTrigger("Close");
		}
	}
}
