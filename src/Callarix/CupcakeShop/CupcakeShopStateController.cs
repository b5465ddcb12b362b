/*
 * Runs the game's steps in order. Every state object is disabled at Awake. StartGame resets the
 * coin counters and activates the first state, and each NextState call retires the current step
 * and begins the next. After the last step it hides the order, plays the celebration and the
 * completion sound, and shows the game-over score 5 seconds later. Instance is assigned in Awake.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateController : MonoBehaviour 
	{
		[SerializeField] private CupcakeShopState[] states;
		/// <summary>
		/// Index into states; once every step is done it equals states.Length.
		/// </summary>
		private int currentState;
		
		[SerializeField] private AudioClip completeSound;

		public static CupcakeShopStateController Instance;
		
		private float inactivityTimePassed;
		private bool inactiveTimerEnabled;
		
		[SerializeField] private float inactivityTime = 5;
		
		private void Awake()
		{
			Instance = this;
			
			foreach( CupcakeShopState state in states )
				state.gameObject.SetActive( false );
		}
		
		private void Start()
		{
		}
		
		public void StartGame()
		{
			CupcakeMasterController.Instance.coinsSpawned = 0;
			CupcakeMasterController.Instance.coinsToSpawn = CupcakeMasterController.Instance.GetCoinsToSpawn();
			CupcakeMasterController.Instance._coinChances = 0;
			
			// The counters are reset before the first state begins, because each state's delayed
			// coin spawn reads them.
			StartCoroutine( TriggerFirstState() );  
		}
		
		private IEnumerator TriggerFirstState()
		{
			if( states.Length > 0 )
			{
				states[0].gameObject.SetActive(true);
				states[0].BeginState();
			}
			
			yield return new WaitForSeconds(0.5f);
			
			CupcakeUI.Instance.ShowCharacter();	
			CupcakeUI.Instance.ShowOrder();
		 	// The order card appears half a second in and stays up for 5 seconds.
		 	yield return new WaitForSeconds (5);
			CupcakeUI.Instance.HideOrder();	
		}
		
		
		private void Update()
		{
			if( inactiveTimerEnabled )
			{
				inactivityTimePassed -= Time.deltaTime;
				
				if( inactivityTimePassed < 0)
				{
					if( states.Length > currentState )
					{
						states[currentState].ShowTutorial();
					}
					
					inactivityTimePassed = inactivityTime;
				}
			}
		}
		
		public void NextState()
		{
			// This guard keeps a call made after the last step from indexing past the array.
			if( currentState < states.Length )
				StartCoroutine( DisablePreviousState( states[currentState].gameObject ) );
			
			currentState ++;
			
			if( states.Length > currentState )
			{
				StartCoroutine( EnableNextState(currentState) );
			}
			else
			{
				CompletedStates();
			}
		}
		
		private void CompletedStates()
		{
			CupcakeUI.Instance.HideOrder();	
			ShopkinRendererController.Instance.PlayCelebration();	
			AudioController.Instance.PlayOneShotClip(completeSound, false, 1.0f, 0.0f);				
			StartCoroutine( ShowScore() );
		}
		
		private IEnumerator ShowScore()
		{
			yield return new WaitForSeconds(5);
			CupcakeMasterController.Instance.ShowGameOver();
		}
		
		private IEnumerator DisablePreviousState(GameObject previousState)
		{
			// States marked keepAfterCompletion stay active. For the others, the listed objects
			// vanish at once and the state object two seconds later, overlapping the next state's
			// entrance.
			if( previousState.GetComponent<CupcakeShopState>().keepAfterCompletion == true )
			{
				yield break;
			}

			foreach( GameObject removeInstantly in previousState.GetComponent<CupcakeShopState>().removeInstantlyOnComplete )
				removeInstantly.SetActive(false);

			yield return new WaitForSeconds(2);
			previousState.SetActive(false);
		}
		
		private IEnumerator EnableNextState(int nextState)
		{
			states[nextState].gameObject.SetActive(true);
			states[nextState].BeginState();
			
			// Each new state switches on every IngredientShadowProjector found in the scene at
			// that moment.
			IngredientShadowProjector[] shadows = FindObjectsOfType<IngredientShadowProjector>();
			
			foreach( IngredientShadowProjector shadow in shadows )
			{
				shadow.SetOn();
			}
			
			yield break;
		}
	}
}
