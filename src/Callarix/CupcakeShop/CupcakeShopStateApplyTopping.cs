/*
 * Topping step whose ingredients are chosen at Start from the topping picked earlier. Each topping
 * has its own set of ingredient objects and its own brush texture. On begin it takes the cupcake
 * under this state and disables the cupcake's collider. Once every topping ingredient reports in,
 * it hides the brush and then advances. No idle hint is shown here.
 */
using UnityEngine;


namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateApplyTopping : CupcakeShopState 
	{
		[SerializeField] private CupcakeShopCupcakeWithAnim cupcake;
		[SerializeField] private CupcakeShopToppingBrush brush;
		/// <summary>
		/// Indexed in the order the switch below uses: 0 strawberries, 1 blueberries, 2 chocolate
		/// chips, 3 white chocolate chips, 4 bar sprinkles, 5 round sprinkles, 6 glitter.
		/// </summary>
		[SerializeField] private Texture2D[] brushTextures;
		
		
		[SerializeField] private GameObject[] strawberryIngredients;
		[SerializeField] private GameObject[] blueberryIngredients;
		[SerializeField] private GameObject[] chocChipIngredients;
		[SerializeField] private GameObject[] whiteChocChipIngredients;
		[SerializeField] private GameObject[] roundSprinklesIngredients;
		[SerializeField] private GameObject[] barSprinklesIngredients;
		[SerializeField] private GameObject[] glitterIngredients;
		
		
		protected override void Start ()
		{
			base.Start ();
			
			// A topping with no case here keeps the serialized ingredients and the brush's current
			// texture.
			switch( CupcakeMasterController.Instance.cupcakeManager.myToppings ) 
			{
				case CupcakeVariables.TOPPINGS.STRAWBERRIES:
				{
					ingredients = strawberryIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[0];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.BLUE_BERRIES:
				{
					ingredients = blueberryIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[1];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.CHOCOLATE_CHIPS:
				{
					ingredients = chocChipIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[2];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.WHITE_CHOCOLATE_CHIPS:
				{
					ingredients = whiteChocChipIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[3];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.BAR_SPRINGKLES:
				{
					ingredients = barSprinklesIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[4];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.ROUND_SPRINKLES:
				{
					ingredients = roundSprinklesIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[5];	
					break;
				}
				
				case CupcakeVariables.TOPPINGS.GLITTER:
				{
					ingredients = glitterIngredients;
					brush.GetComponent<Renderer>().material.mainTexture = brushTextures[6];	
					break;
				}
				
			}
			
			// Rebuilt because base.Start sized it for the array that was replaced above; a length
			// mismatch would break the index checks in IsStageComplete and ShowTutorial.
			ingredientsComplete = new bool[ingredients.Length];
		}
		
		public override void BeginState ()
		{
			cupcake.transform.parent = this.transform;
			cupcake.GetComponentInChildren<Collider>().enabled = false;
			base.BeginState ();
		}

		/// <summary>
		/// Empty, so the idle timer still fires but no hand appears in this step.
		/// </summary>
		public override void ShowTutorial ()
		{
		}
		
		protected override void CheckForStageComplete()
		{
			if( IsStageComplete() )
			{
				Debug.Log("STAGE COMPLETE");
				brush.Hide();
				CupcakeMasterController.Instance.cupcakeStateController.NextState();
			}
		}
	}
}
