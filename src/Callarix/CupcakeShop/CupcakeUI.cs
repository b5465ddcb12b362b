/*
 * Acts as the cupcake shop's UI hub. It forwards show and hide calls to the left tray and the
 * character tray, fills the order bubble from the order cupcake, and turns a chosen decoration
 * name into a frosting or topping on the player's cupcake before moving the shop to its next
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.CupcakeShop
{
	public class CupcakeUI : InGameUI {
		/// <summary>
		/// Set in Awake, so the last CupcakeUI to wake is the one other code reaches.
		/// </summary>
		public static CupcakeUI Instance;

		public Text tempButtonLabel;
		private string tempButtonText;

		private CupcakeUILeftTray leftTray;
		private CupcakeUIRightChar charTray;

		[SerializeField]
		private Image orderedFrosting;
		[SerializeField]
		private Image orderedToppings;

		[SerializeField]
		private Animator orderAnimator;

		[SerializeField]
		private Sprite[]    toppingSprites;

		[SerializeField]
		private Sprite[]    frostingSprites;

		public CupcakeUI()
		{
		}

		void Awake () {
			// Hides the label's parent object, not only the label.
			tempButtonLabel.transform.parent.gameObject.SetActive(false);

			Instance = this;

			// Both trays are read from this same GameObject; if either component is absent, the
			// matching Show and Hide calls fail.
			leftTray = GetComponent<CupcakeUILeftTray>();
			charTray = GetComponent<CupcakeUIRightChar>();
		}

		public void ShowCharacter()
		{
			charTray.ShowCharacter();
		}

		public void HideCharacter()
		{
			charTray.HideCharacter();
		}

		public void ShowOrder()
		{
			// The enum values are cast straight to array indexes, so each sprite array must follow
			// its enum's order and have an entry for every value.
			orderedToppings.sprite = toppingSprites[(int)CupcakeMasterController.Instance.cupcakeManager.GetOrderCupcake().cupcakeToppings];
			orderedFrosting.sprite = frostingSprites[(int)CupcakeMasterController.Instance.cupcakeManager.GetOrderCupcake().cupcakeFrosting];

			charTray.ShowSpeechBubble();
		}

		public void HideOrder()
		{
			charTray.HideSpeechBubble();
		}

		public void ShowFrostingTray()
		{
			leftTray.ShowTray(CupcakeUILeftTray.TrayType.FROSTING);
		}

		public void CloseTray()
		{
			leftTray.CloseTray();
		}

		public void ShowToppingTray()
		{
			leftTray.ShowTray(CupcakeUILeftTray.TrayType.TOPPING);
		}

		/// <summary>
		/// Names must match exactly, with case. Frosting names set myFrosting and then call
		/// SetUpMyFrosting, and topping names set myToppings and then call SetUpMyToppings.
		/// </summary>
		public void OnSelectDecoration(string decorationName)
		{
			switch(decorationName)
			{
			case("Magenta"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.MAGENTA;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("LightPink"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.LIGHT_PINK;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Blue"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.BLUE;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Green"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.GREEN;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Purple"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.PURPLE;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Orange"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.ORANGE;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Yellow"):
				CupcakeMasterController.Instance.cupcakeManager.myFrosting = CupcakeVariables.FROSTINGS.YELLOW;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyFrosting();
				break;
			case("Strawberries"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.STRAWBERRIES;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("BlueBerries"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.BLUE_BERRIES;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("ChocolateChips"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.CHOCOLATE_CHIPS;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("WhiteChocolateChips"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.WHITE_CHOCOLATE_CHIPS;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("RoundSprinkles"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.ROUND_SPRINKLES;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("BarSprinkles"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.BAR_SPRINGKLES;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			case("Glitter"):
				CupcakeMasterController.Instance.cupcakeManager.myToppings = CupcakeVariables.TOPPINGS.GLITTER;
				CupcakeMasterController.Instance.cupcakeManager.SetUpMyToppings();
				break;
			}
			// Runs even when no case matched: an unknown name changes nothing on the cupcake but
			// still closes the tray and moves on.
			CloseTray();

			// A decoration choice always moves on one state, so calling this twice skips a state.
			NextState();
		}

		/// <summary>
		/// Passes the call to the CupcakeShopStateController singleton, which must exist by then.
		/// </summary>
		public void NextState()
		{
			CupcakeShopStateController.Instance.NextState();
		}


	}
}
