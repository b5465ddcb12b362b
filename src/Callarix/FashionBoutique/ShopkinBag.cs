/*
 * Drives one clickable bag that may hold a shopkin, linking its bag animator, its ShopkinLoot
 * child, particles and sounds. Init caches the bag and loot animators and particle systems, so it
 * has to run before the show, drop, movement and click methods. Movement coroutines set an
 * animator bool and clear it later, while ShowBagContent raises the loot, plays a happy or sad
 * reaction and then lowers it. A click starts OnClick, which gives right or wrong feedback, may
 * spawn a bonus coin and then reports the bag through onShopkinBagClicked. The static coinChances
 * and fashionManager are shared by every bag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Callarix.FashionBoutique
{
	public class ShopkinBag : MonoBehaviour
	{
		public delegate void OnClickEvent(ShopkinBag g);

		public OnClickEvent onShopkinBagClicked;

		//move
		private bool _canBeClicked;

		/// <summary>
		/// Setting this switches every mask to the opposite state, so the masks are active exactly
		/// while the bag cannot be clicked.
		/// </summary>
		public bool canBeClicked {
			get { return _canBeClicked; }
			set {
				_canBeClicked = value;
				for (int i = 0; i < _invisibleMasks.Length; i++) {
					_invisibleMasks [i].active = !value;
				}
			}
		}

		public enum BagMoveAnimationType
		{
			MoveLeft,
			MoveRight,
			MoveTop
		}

		public Vector3 _targetPos;
		private ShopkinLoot _shopkinLoot;

		private Vector3 _origBagPosition;

		[SerializeField]
		private GameObject bag;
		[SerializeField]
		private AnimationClip moveStartAnimation;
		[SerializeField]
		private AnimationClip moveEndAnimation;

		private Animator _bagAnim;
		private Animator _shopkinAnim;

		[SerializeField]
		private GameObject[]	_invisibleMasks;

		//click
		[NonSerialized]
		public bool isShopkinInside;

		[SerializeField]
		private  AudioClip	whooshSfx;

		[SerializeField]
		private AudioClip	wrongSfx;
		[SerializeField]
		private AudioClip	rightSfx;
		[SerializeField]
		private AudioClip	emergeBagSfx;
		[SerializeField]
		private AudioClip	landBagSfx;

		[SerializeField]
		private GameObject coinBonus;
		[SerializeField]
		private Transform coinBonusSpawn;

		[SerializeField]
		private GameObject bagParticles;
		private ParticleSystem _bagParticleSystem;
		private ParticleSystem _lootParticleSystem;

		public float SHOPKIN_SHOW_TIME = 1f;

		public static int coinChances;

		public static FashionBoutiqueManager fashionManager;
		/// <summary>
		/// Needs a ShopkinLoot child that has an Animator below it. _lootParticleSystem may come
		/// back null, which is why ShowBagContentCo checks it.
		/// </summary>
		public void Init(bool isShopkinBag)
		{
			isShopkinInside = isShopkinBag;

			_bagAnim = bag.GetComponent<Animator>();

			_shopkinLoot = GetComponentInChildren<ShopkinLoot>();

			_shopkinAnim = _shopkinLoot.GetComponentInChildren<Animator>();

			_bagParticleSystem = bagParticles.GetComponent<ParticleSystem>();

			_lootParticleSystem = _shopkinLoot.GetComponentInChildren<ParticleSystem>();
		}

		public void ShowBagContent( bool isCorrect, float showTime, float hideTime, float waitTime )
		{
			StartCoroutine( ShowBagContentCo( isCorrect, showTime, hideTime, waitTime));
		}

		/// <summary>
		/// Runs in this order: show the loot and react, wait showTime, play the loot particles,
		/// wait waitTime, then start hiding. The coroutine ends without waiting out hideTime.
		/// </summary>
		IEnumerator ShowBagContentCo( bool isCorrect, float showTime, float hideTime, float waitTime )
		{
			if( isCorrect)
			{
				_bagParticleSystem.Play();
			}

			_shopkinLoot.ShowHide( true, showTime);

			//play celebration
			if( isCorrect)
			{
				_shopkinAnim.SetTrigger( "SelectHappy");
			}
			else
			{
				_shopkinAnim.SetTrigger( "SelectSad");
			}

			AudioController.Instance.PlayOneShotClip( emergeBagSfx );

			yield return new WaitForSeconds( showTime);

			if (_lootParticleSystem != null)
			{
				_lootParticleSystem.Play();
			}

			yield return new WaitForSeconds( waitTime);

			_shopkinLoot.ShowHide( false, hideTime);

			_bagAnim.SetTrigger( "Dropped");
			AudioController.Instance.PlayOneShotClip( landBagSfx);
		}

		public void DropContents( float time )
		{
			_shopkinLoot.FallFromTop(time);

			// The wiggle delay is fixed at 1.1 s whatever the fall time is.
			StartCoroutine( WiggleBagIn( 1.1f));
		}

		IEnumerator WiggleBagIn( float time )
		{
			yield return new WaitForSeconds( time);
			_bagAnim.SetTrigger("Dropped");
		}

		/// <summary>
		/// Unity calls this when the bag's collider is clicked, and clicks are ignored while the
		/// game is paused or transitioning.
		/// </summary>
		void OnMouseDown()
		{
			if( MasterController.Instance.GamePaused || MasterController.Instance.IsTransitioning)
			{
				return;
			}
			if(canBeClicked)
			{
				StartCoroutine( OnClick());
			}
		}

		public void SetTargetPos( Vector3 targetPos)
		{
			_targetPos = targetPos;
		}

		public void ResetShopkinPosition()
		{
			_shopkinLoot.ResetPosition();
		}

		#region movement
		public void AnimateMovement( BagMoveAnimationType animType, float time, float delay )
		{
			StartCoroutine( AnimateMovementCo(animType, time, delay));
		}

		/// <summary>
		/// The bool is cleared endAnimationOffset seconds before the full time has passed. For
		/// example, with time 1 and an offset of 0.3, it clears 0.7 s after the delay.
		/// </summary>
		IEnumerator AnimateMovementCo( BagMoveAnimationType animType, float time, float delay )
		{

			yield return new WaitForSeconds( delay );

			float endAnimationOffset = 0f;

			if( animType == BagMoveAnimationType.MoveTop )
			{
				endAnimationOffset = BagAnimationTimes.TopEndAnimOffsetTime;
			}
			else
			{
				endAnimationOffset = BagAnimationTimes.LeftRightEndAnimOffsetTime;
			}

			//set bool to true
			SetIsMovingAnim(animType, true);

			yield return new WaitForSeconds( time - endAnimationOffset);

			//set bool to false
			SetIsMovingAnim(animType, false);
		}

		void SetIsMovingAnim(BagMoveAnimationType animType, bool isOn)
		{
			if(isOn)
			{
				AudioController.Instance.PlayOneShotClip( whooshSfx );
			}

			switch( animType )
			{
			case BagMoveAnimationType.MoveLeft:
				_bagAnim.SetBool( "IsMovingLeft", isOn );
				break;
			case BagMoveAnimationType.MoveRight:
				_bagAnim.SetBool( "IsMovingRight", isOn );
				break;
			case BagMoveAnimationType.MoveTop:
				_bagAnim.SetBool( "IsMovingUp", isOn );
				break;
			}
		}
		#endregion

		#region on click events

		IEnumerator OnClick()
		{
			// Clearing this first turns the masks back on and blocks a second click while this
			// coroutine is still running.
			canBeClicked = false;

			//right
			if( isShopkinInside )
			{

				coinChances++;

				// For example, with coinsToSpawn 1, coinChances 1 after the increment and
				// coinsSpawned 0, randTotal is 2 and the roll hits 0 half the time. Each correct
				// click raises the odds and each spawned coin adds 2, which lowers them. When
				// randTotal is 1 the roll is always 0.
				int randTotal = 4 - fashionManager.coinsToSpawn - coinChances + fashionManager.coinsSpawned*2;

				if( UnityEngine.Random.Range( 0, randTotal ) == 0 && fashionManager.CoinSpawnAllowed )
				{
					// Bags stay unclickable while the coin spawns, and there is a 2 s pause before
					// the wiggle.
					fashionManager.SetBagsIsClickable( false );
					fashionManager.coinsSpawned++;
					yield return new WaitForSeconds(0.1f);
					
					GameObject coinGO = (GameObject)Instantiate( coinBonus, coinBonusSpawn.position, coinBonus.transform.rotation );
					
					FashionCoin coin = coinGO.GetComponent<FashionCoin>();
					coin.SpawnCoin();
					
					yield return new WaitForSeconds(2f);
				}

				_bagAnim.SetTrigger( "Wiggle");
				AudioController.Instance.PlayOneShotClip( emergeBagSfx );
				AudioController.Instance.PlayOneShotClip( rightSfx );
			}
			//wrong
			else
			{
				_bagAnim.SetTrigger( "Disapointed");
				AudioController.Instance.PlayOneShotClip( wrongSfx );
			}
			// Fires for both right and wrong picks, after the feedback and any coin.
			onShopkinBagClicked( this.gameObject.GetComponentInParent<ShopkinBag>());

			yield return new WaitForSeconds(0.1f);

		}
		#endregion

		public ShopkinLoot GetLoot()
		{
			return _shopkinLoot;
		}
	}
}
