/*
 * Base for one step of the game. It marks each ingredient complete when that ingredient reports
 * back, and it asks the state controller for the next step once all of them are done. An
 * inactivity timer shows a tutorial hand hint after 5 seconds without a touch; ingredients pause
 * the timer on touch and restart it on release. BeginState moves the camera to the step's position
 * and, outside the tutorial, may spawn a bonus coin after a delay, with odds set by shared coin
 * counters.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopState : MonoBehaviour 
	{
		[SerializeField] Transform coinSpawn;
	    [SerializeField] GameObject coinPrefab;
		/// <summary>
		/// When true, the coin appears without PlayLeft or PlayRight being called.
		/// </summary>
		[SerializeField] bool coinIdle = false;
		[SerializeField] float coindDelay;
		[SerializeField] Transform cameraPosition;
		[SerializeField] protected GameObject[] ingredients;
		
		/// <summary>
		/// Matches ingredients index for index; a subclass that replaces ingredients must rebuild
		/// this array to the same length.
		/// </summary>
		protected bool[] ingredientsComplete;

		public CupcakeShopTargetObject targetObject;
		
		public GameObject[] removeInstantlyOnComplete;
		public bool keepAfterCompletion = false;

		float timeUntilTimeout;
		float inactivityTimeout = 5;

		
		protected virtual void Start() 
		{
			ingredientsComplete = new bool[ingredients.Length];
			for (int i = 0; i < ingredientsComplete.Length; i++) 
				ingredientsComplete[i] = false;

			timeUntilTimeout = inactivityTimeout;
		}

		protected virtual void Update()
		{
			// The idle countdown runs only while the game is running.
			if (!CupcakeMasterController.Instance.IsGameRunning)
				return;

			timeUntilTimeout -= Time.deltaTime;
			if (timeUntilTimeout <= 0) 
			{
				ShowTutorial();
				timeUntilTimeout = inactivityTimeout;
			}
		}

		public virtual void BeginState() 
		{
			MoveToCamPos ();
			if( !TutorialManager.Instance.IsTutorialActive )
				StartCoroutine( DelayCoinSpawn(coindDelay) );
		}
		
		private IEnumerator DelayCoinSpawn(float time) {
			if (coinSpawn == null) 
			{
				yield break;
			}
		    yield return new WaitForSeconds(time);
			// Counted on every attempt, whether or not a coin appears, which improves the odds of
			// each later attempt.
			CupcakeMasterController.Instance._coinChances ++;
			// A coin appears when Random.Range(0, n) returns 0, a 1-in-n chance. With coinsToSpawn
			// 2 and no coins yet, the first attempt gives 4-2-1+0 = 1, a certain coin. The next
			// attempt gives 4-2-2+2 = 2, a 1-in-2 chance. Values below 1 are raised to 1.
			int randTotal = 4 - CupcakeMasterController.Instance.coinsToSpawn -
				CupcakeMasterController.Instance._coinChances +
					CupcakeMasterController.Instance.coinsSpawned *2 ;
			
			if (Random.Range(0,Mathf.Max(randTotal,1)) == 0 && CupcakeMasterController.Instance.CoinSpawnAllowed) 
			{
				CupcakeMasterController.Instance.coinsSpawned ++;
				GameObject coin = Instantiate(coinPrefab, coinSpawn.position, coinPrefab.transform.rotation );
				CupCakeBonusCoin coinBonus = coin.GetComponentInChildren<CupCakeBonusCoin>();
				coinBonus.Enable();
				
				if( !coinIdle )
				{
					if( Random.Range(0, 2) == 1 )
						coinBonus.PlayRight();
					else
						coinBonus.PlayLeft();
				}
			}
		}

		public virtual void ShowTutorial()
		{
			// Hints only the first unfinished ingredient, dragging the hand from it to 1.5 units
			// above the target object.
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					Vector3[] points = 
					{
						ingredients[i].transform.position,
						targetObject.transform.position + new Vector3( 0, 1.5f, 0 )
					};

					CupcakeMasterController.Instance.tutorialHand.DragHandBetweenPoints( points, 1 );
					return;
				}
			}
		}
		
		private void MoveToCamPos()
		{
			Hashtable ht = new Hashtable();
			ht.Add("position", cameraPosition.position);
			ht.Add("time", 1);
			ht.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.MoveTo(Camera.main.gameObject, ht);
			
			Hashtable ht2 = new Hashtable();
			ht2.Add("rotation", cameraPosition.eulerAngles);
			ht2.Add("time", 1);
			ht2.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.RotateTo(Camera.main.gameObject, ht2);
		}
		
		public void IngredientComplete( GameObject ingredient)
		{
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				// An object that is not in ingredients marks nothing, but the completion check
				// still runs.
				if( ingredients[i] == ingredient)
					ingredientsComplete[i] = true;
			}
			CheckForStageComplete();
		}
		
		protected virtual void CheckForStageComplete()
		{
			if( IsStageComplete() )
			{
				Debug.Log("STAGE COMPLETE");
				CupcakeMasterController.Instance.cupcakeStateController.NextState();
			}
		}
		
		protected bool IsStageComplete()
		{
			Debug.Log("Checking for stage complete");
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					Debug.Log("Ingredient not complete: " + i);
					return false;
				}
			}
			return true;
		}
		
		public void IngredientTouched()
		{
			CupcakeMasterController.Instance.tutorialHand.Hide(null, "OnHideComplete");
			// A huge value keeps the hint from firing while an ingredient is held;
			// IngredientReleased restores the 5-second countdown.
			timeUntilTimeout = 99999;
		}
		
		public void IngredientReleased()
		{
			timeUntilTimeout = inactivityTimeout;
		}
	}
}
