/*
 * Runs one timed sorting round in which characters walk in from the top or back in from the
 * bottom, and the player drags them onto exit doors that match their group. InitGame assigns a
 * shuffled door type to each exit, keeps one unused type as the no-exit group, and builds a pool
 * of inactive characters plus a single coin. Countdown starts the StartSpawning coroutine. That
 * coroutine and Update's bottom check take characters from _shopkinList into _shopkinReleasedList,
 * and Update returns each one to the pool when its mover reaches its target. HandleTouch maps
 * finger ids to draggers, and OnLeaveDoor and OnHitExit give feedback and score. When time runs
 * out, DeInit stops spawning, herds every released character off screen and destroys the whole
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Callarix.HomeWares
{
	public class HomeWaresManager : GameController
	{
		[SerializeField][Header("Game Variables")]
		private float respawnTime;
		[SerializeField]
		private float advanceTime;
		[SerializeField]
		private Transform[] spawnPositions;
		[SerializeField]
		private Transform[] walkToPositions;
		[SerializeField]
		private Transform[] spawnBottomPositions;
		[SerializeField]
		private Range destXRange;
		[SerializeField]
		private float destZPosition;
		[SerializeField]
		private float randomSpawnMaxXOffset;

		/// <summary>
		/// spawnTopCount and spawnBottomCount pick spawn points round-robin; spawnCount only counts
		/// spawn attempts.
		/// </summary>
		private int spawnCount = 0;
		private int spawnTopCount = 0;
		private int spawnBottomCount = 0;

		[SerializeField]
		private int instancesPerShopkin;

		[SerializeField][Header("Spawn Bottom")]
		private float checkBottomInterval;
		private float _timeTillCheckBottom;
		[SerializeField]
		private float checkForSpawnBottomZ;
		[SerializeField]
		private int minCallarixReleasedToSpawnBottom;
		[SerializeField]
		private float bottomCallarixTurnAroundIn;

		[SerializeField][Header("Entities")]
		private Transform basePrefab;
		[SerializeField]
		private Transform[] shopkinPrefabs;
		[SerializeField]
		private Transform coinPrefab;
		[SerializeField]
		private ExitDoor[] exits;
		/// <summary>
		/// Door type left over after each exit has taken one; its characters match no exit.
		/// </summary>
		int _noExitShopkinType;
		[SerializeField]
		private Transform[] doorPrefabs;

		[SerializeField]
		private TutorialHand _tutorialHand;

		[SerializeField]
		private ObralioHitDoorOpener _doorOpener;
		[SerializeField]
		private Animator _slidingDoorLeftAnimator;
		[SerializeField]
		private Animator _slidingDoorRightAnimator;
		/// <summary>
		/// Number of spawns since the coin last appeared; reaching 10 forces a coin attempt.
		/// </summary>
		private int coinSpawnSince;

		private List<Obralio> _shopkinList;
		private List<Obralio> _shopkinReleasedList;
		private Obralio _shopkinCoin;
		private bool _isInitialised;
		private bool _timerHasStarted =false;

		[SerializeField][Header("Movement Speeds")]
		private float slowMovementSpeed;
		[SerializeField]
		private float mediumMovementSpeed;
		[SerializeField]
		private float fastMovementSpeed;
		[SerializeField]
		private float moveToStartSpeed;

		/// <summary>
		/// Maps a touch fingerId to the ObralioDragger it holds, or to null once that finger has
		/// let go of its character but is still down.
		/// </summary>
		private Hashtable _fingerIdToShopkin;
		private int _shopkinLayer;

		[SerializeField][Header("Sound Effects")]
		private AudioClip _timeRunningOutSfx;
		[SerializeField]
		private AudioClip _timeUpSfx;
		[SerializeField]
		private AudioClip _wrongDoorSfx;
		[SerializeField]
		private AudioClip _rightDoorSfx;
		private bool _hasPlayedTimeRunningOutSfx;
		private bool _hasPlayedTimeUpSfx;
		
		protected override void InitGame ()
		{
			base.InitGame ();

			// Speeds are raised by 30% for players with more than 100 rounds, before
			// CreateShopkinPool copies them into each mover.
			if (PlayerController.Instance.TotalRounds > 100)
			{
				slowMovementSpeed *= 1.3f;
				mediumMovementSpeed *= 1.3f;
				fastMovementSpeed *= 1.3f;
			}

			roundTime = MasterController.Instance.SettingsManager.GetGameSettings(Scenes.Homewares).RoundTime;

			MasterUIController.Instance.HideCountDown();

			// Enable VSync
			QualitySettings.vSyncCount = 1;

			// Picks a field of view from the nearest common aspect ratio within 0.1, tested in
			// this order; e.g. 2048x1536 gives 1.333, which fails 16:9 and 3:2 and matches 4:3, so
			// the FOV becomes 68. Any other ratio keeps the camera's own FOV.
			float allowedDiff = 0.1f;
			float ratio = (float)Screen.width / (float)Screen.height;
			if (Mathf.Abs (ratio - (16f/9f)) < allowedDiff)
				Camera.main.fieldOfView = 56;
			else if (Mathf.Abs (ratio - (3f/2f)) < allowedDiff)
				Camera.main.fieldOfView = 64;
			else if (Mathf.Abs (ratio - (4f/3f)) < allowedDiff)
				Camera.main.fieldOfView = 68;
			else if (Mathf.Abs (ratio - (8f/5f)) < allowedDiff)
				Camera.main.fieldOfView = 60;

			_shopkinLayer = LayerMask.GetMask ("Shopkin");
			_tutorialHand.Scale (TutorialProperties.Scale);

			_hasPlayedTimeRunningOutSfx = false;
			_hasPlayedTimeUpSfx = false;
			spawnCount = 0;
			spawnTopCount = 0;
			spawnBottomCount = 0;
			timeLeft = roundTime;
			_timerHasStarted = false;
			score = 0;
			_timeTillCheckBottom = checkBottomInterval;
			SetScore (score);
			SetFill (1f);
			_fingerIdToShopkin = new Hashtable();

			// One door type per character prefab; i % Length is just i here. Shuffled by 2n random
			// swaps.
			int[] doorTypes= new int[shopkinPrefabs.Length];
			for( int i =0;i<doorTypes.Length ; i++)
			{
				doorTypes[i] = i%shopkinPrefabs.Length;
			}

			for (int i =0; i < doorTypes.Length * 2; i++)
			{
				int first = Random.Range(0, doorTypes.Length );
				int second = Random.Range(0, doorTypes.Length);
				int temp = doorTypes[first];
				doorTypes[first] = doorTypes[second];
				doorTypes[second] = temp;
			}
			
			for( int i =0;i<exits.Length;i++)
			{
				int doorType = doorTypes[i];
				Transform doorPrefab = doorPrefabs[doorType];
				Transform door = Instantiate(doorPrefab,doorPrefab.position,doorPrefab.rotation);
				door.name = "Door";
				door.SetParent(exits[i].transform);
				door.transform.localPosition = Vector3.zero;
				door.transform.localRotation = Quaternion.identity;
				exits [i].Init(doorTypes[i]);
			}

			// Needs more character prefabs than exits, since the next unused shuffled type becomes
			// the no-exit group.
			_noExitShopkinType = doorTypes[exits.Length];
	
			// Must run after the exits are initialised, because the pool reads each exit's group.
			CreateShopkinPool(instancesPerShopkin);
		}

		protected override IEnumerator Countdown ()
		{
			// Spawning starts as soon as the countdown begins, so characters are already walking
			// when play starts.
			StartCoroutine(StartSpawning(0.0f));
			return base.Countdown ();
		}

		protected override void FinishedTutorial()
		{
			base.FinishedTutorial ();
		}

		protected override void StartGame ()
		{
			base.StartGame ();

			// Gates Update's touch handling, timer and bottom spawning.
			_timerHasStarted =true;

			// The tutorial hand appears after this delay only if nobody has grabbed a character by
			// then.
			StartCoroutine (TurnTutorialOnIn (TutorialProperties.TimeToWaitForTutorials + Timing.InitialDelay));
			StartCoroutine (StartTimerIn(Timing.InitialDelay));
		}

		/// <summary>
		/// Called once when time runs out. Setting _isInitialised false here, before the first
		/// yield, ends StartSpawning's loop and makes Update return early from the next frame on.
		/// </summary>
		public IEnumerator DeInit(float endDelay)
		{
			_isInitialised = false;

			//drop all the current callarix
			for( int shopkinIndex = 0; shopkinIndex < _shopkinReleasedList.Count; shopkinIndex++)
			{
				_shopkinReleasedList[shopkinIndex].dragger.Drop();
			}

			yield return new WaitForSeconds (endDelay);



			OnGameOver();
			//move all the current callarix away
			for( int shopkinIndex = 0; shopkinIndex < _shopkinReleasedList.Count; shopkinIndex++)
			{
				var shopkin = _shopkinReleasedList[shopkinIndex];					
				Vector3 exitPosition = Vector3.zero;

				// Characters above the corridor move further up and those below it move further
				// down, each by TopBottomMoveBy.
				if(shopkin.transform.position.z >= EndGameMovement.CorridorXCutoff)
				{
					//above the corridor
					exitPosition = shopkin.transform.position;				
					exitPosition.z += EndGameMovement.TopBottomMoveBy;
				}

				else if(shopkin.transform.position.z <= EndGameMovement.MoveToBottomCutoff)
				{
					//below the corridor
					exitPosition = shopkin.transform.position;
					exitPosition.z -= EndGameMovement.TopBottomMoveBy;
				}

				else
				{
					//in the corridor
					exitPosition = shopkin.transform.position;

					// Corridor characters are mapped proportionally into the hide area; e.g. one
					// halfway along the shop in x and z ends at the centre of the hide area.
					var xCoverage = (shopkin.transform.position.x - EndGameMovement.ShopHalfStartX) / (EndGameMovement.ShopHalfEndX - EndGameMovement.ShopHalfStartX);
					var zCoverage = (shopkin.transform.position.z - EndGameMovement.MoveToBottomCutoff) / (EndGameMovement.CorridorXCutoff - EndGameMovement.MoveToBottomCutoff);

					exitPosition.x = xCoverage * (EndGameMovement.HideAreaEndX - EndGameMovement.HideAreaStartX) + EndGameMovement.HideAreaStartX;
					exitPosition.z = zCoverage * (EndGameMovement.HideAreaEndZ - EndGameMovement.HideAreaStartZ) + EndGameMovement.HideAreaStartZ;
				}

				_shopkinReleasedList[shopkinIndex].mover.ForceMoveToBottom(exitPosition, EndGameMovement.Velocity);
			}

			//close the doors
			_doorOpener.enabled = false;
			_slidingDoorLeftAnimator.SetTrigger("Close");
			_slidingDoorRightAnimator.SetTrigger("Close");

			yield return new WaitForSeconds (EndGameMovement.ClearPoolIn);
			
			//delete all the callarix
			for( int shopkinIndex = _shopkinList.Count-1 ; shopkinIndex >= 0; shopkinIndex--)
			{
				var shopkinObj = _shopkinList[shopkinIndex];
				_shopkinList.RemoveAt (shopkinIndex);
				Destroy (shopkinObj.gameObject);
			}
			_shopkinList = null;

			for( int shopkinIndex = _shopkinReleasedList.Count-1 ; shopkinIndex >= 0; shopkinIndex--)
			{
				var shopkinObj = _shopkinReleasedList[shopkinIndex];
				_shopkinReleasedList.RemoveAt (shopkinIndex);
				Destroy (shopkinObj.gameObject);
			}
			_shopkinReleasedList = null;
		}

		private IEnumerator StartSpawning(float delay)
		{
			yield return new WaitForSeconds (delay);

			canSpawnCoins = true;

			_isInitialised = true;

			// Pre-fills the path so it looks as if spawning had been running for advanceTime. E.g.
			// advanceTime 5 and respawnTime 2 spawn three characters advanced by 5, 3 and 1
			// seconds, leave timeToAdvance at -1, and the wait below is then 1 second, keeping the
			// 2-second rhythm. respawnTime must be above zero or this loop never ends.
			int callarixToAdvance = Mathf.FloorToInt (advanceTime / respawnTime);
			float timeToAdvance = advanceTime;
			while (timeToAdvance > 0) {
				// A null result means the spawn point was blocked or the pool was empty; time
				// still advances, so that slot is skipped.
				Obralio shopkin = SpawnShopkin (true, delay);
				if(shopkin != null)
				{
					shopkin.mover.AdvanceMover(timeToAdvance);
				}
				timeToAdvance -= respawnTime;
			}


			yield return new WaitForSeconds (-1f*timeToAdvance);

			while (_isInitialised) 
			{
				SpawnShopkin(true, delay);
				yield return new WaitForSeconds (respawnTime);
			}
		}
		
		private IEnumerator StartTimerIn(float time)
		{
			yield return new WaitForSeconds (time);
		}

		private IEnumerator TurnTutorialOnIn(float time)
		{
			yield return new WaitForSeconds (time);

			// Any grab by the player, in either list, cancels the tutorial.
			foreach( var obj in _shopkinList )
			{
				if(obj.dragger.HasBeenGrabbed())
				{
					yield break;
				}
			}
			
			foreach( var obj in _shopkinReleasedList )
			{
				if(obj.dragger.HasBeenGrabbed())
				{
					yield break;
				}
			}

			if(gameRunning)
				SetTutorialMode(true);
		}

		private Obralio SpawnShopkin(bool spawnTop, float delay = 0)
		{
			// Returns null when a top spawn is blocked or the pool is empty, and otherwise
			// activates a character, sets its route and adds it to _shopkinReleasedList.
			spawnCount++;
			float offset = Random.Range( -randomSpawnMaxXOffset, randomSpawnMaxXOffset);
			Vector3 spawnPosition = Vector3.zero;

			//top callarix are different to bottom callarix
			if (spawnTop) {
				spawnPosition = spawnPositions [spawnTopCount % spawnPositions.Length].position + ( new Vector3(offset, 0f,0f));
			} else {
				spawnPosition = spawnBottomPositions [spawnBottomCount % spawnBottomPositions.Length].position ;
			}

            // Only top spawns check for a character within SpawnCheckAhead in front of the spawn
            // point (along -z). If one is found, spawnTopCount is not advanced, so the same spawn
            // point is tried next time.
            if (spawnTop)
            {
                RaycastController.Instance.RegisterRaycast();
                if (Physics.Raycast(spawnPosition, new Vector3(0f, 0f, -1f), ObralioMovement.SpawnCheckAhead, _shopkinLayer))
                {
                    return null;
                }
            }
			
			coinSpawnSince++;
			Obralio newShopkin = null;
			// Random.Range with ints excludes the upper bound, so this is a 1-in-5 chance, or a
			// certain attempt after 10 spawns without a coin. If the single coin is already out,
			// or coins are not allowed, a normal character is used instead.
			var coinChance = Random.Range(0,5);
			if( coinChance == 0 || coinSpawnSince >= 10)
			{
				if(!_shopkinCoin.gameObject.activeSelf && CoinSpawnAllowed)
				{
					coinsSpawned++;
					coinSpawnSince = 0;
					newShopkin = _shopkinCoin;
					newShopkin.gameObject.SetActive(true);
				}
				else
					newShopkin = getShopkin();
			}
			else
				newShopkin = getShopkin();

			if(newShopkin == null)
			{
				Debug.LogWarning("Shopkin Pool Limit Reached");
				return null;
			}

			//preparation for the movement System
			newShopkin.mover.isMovingForward = spawnTop;
			Vector3 targetPosition = Vector3.zero;
			float moveSpeed = 0f;

			if( spawnTop) {
				// Indexed with the same counter as the spawn position, so each character walks to
				// the point paired with its spawn point.
				targetPosition = walkToPositions [spawnTopCount % spawnPositions.Length].position + ( new Vector3(offset, 0f,0f));
				moveSpeed = moveToStartSpeed;

				// Top arrivals cannot be dragged while walking in; bottom arrivals can be grabbed
				// at once.
				newShopkin.dragger.isDragEnabled = false;

				spawnTopCount++;
			}
			else {
				targetPosition = newShopkin.mover.GetRandomPosition(ObralioMover.BiasSide.None);
				moveSpeed = newShopkin.mover.GetTargetMoveSpeed();

				newShopkin.dragger.isDragEnabled = true;

				spawnBottomCount++;
			}

			newShopkin.mover.PrepareForStart(spawnPosition);

            if (delay > 0)
                newShopkin.mover.WaitToContinue(delay);

			if (spawnTop) {
				newShopkin.mover.MoveDirectlyToWaypoint(targetPosition, moveSpeed);
			} else {
				// Bottom spawns are turned to face back into the scene before heading for a random
				// target.
				newShopkin.transform.RotateAround(newShopkin.transform.position,Vector3.up,180f);
				newShopkin.mover.MoveToTarget();
			}

			newShopkin.dragger.OnLand();
			_shopkinReleasedList.Add(newShopkin);

			return newShopkin;
		}

		protected override void Update() 
		{
			base.Update();

			if (!_isInitialised)
				return;
			
			//game logic
			if(_timerHasStarted)
			{
				HandleTouch();

				// Pulses the timer and plays the warning sound once, when fewer than 5 seconds
				// remain.
				if(timeLeft < 5 && !IsPulsing() && !_hasPlayedTimeRunningOutSfx)
				{
					SetIsPulsing(true);
					AudioController.Instance.PlayOneShotClip(_timeRunningOutSfx);
					_hasPlayedTimeRunningOutSfx = true;
				}

				if(timeLeft > 0)
				{
					timeLeft -= Time.deltaTime;
					SetFill(timeLeft / roundTime);
				}
				//this is for the time ending, everything should stop and the game should fade to black and close
				else if (!_hasPlayedTimeUpSfx)
				{
					StartCoroutine(DeInit (Timing.ShowEndScreenDelay));
					SetIsPulsing(false);
					AudioController.Instance.StopAudio();
					AudioController.Instance.StopOneShotClips();
					AudioController.Instance.PlayOneShotClip(_timeUpSfx);
					canSpawnCoins = false;
					_hasPlayedTimeUpSfx = true;
				}

				// countdown until we check for a bottom shopkin
				_timeTillCheckBottom -= Time.deltaTime;
				if( _timeTillCheckBottom <= 0 )
				{
					// Adding the interval rather than resetting to it keeps the checks on a steady
					// cadence even when a frame overshoots.
					_timeTillCheckBottom += checkBottomInterval;

					bool foundBottom = false;
					for( int index = 0; index < _shopkinReleasedList.Count && !foundBottom; index ++ )
					{
						//if there is a bottom shopkin we shouldn't release another
						float shopkinZPosition = _shopkinReleasedList[index].transform.position.z;
						// A character counts as being at the bottom when its z lies between
						// destZPosition and checkForSpawnBottomZ.
						foundBottom = foundBottom || (shopkinZPosition <= checkForSpawnBottomZ && shopkinZPosition >= destZPosition);
					}

					// Releases a bottom character when none is at the bottom, or when fewer than
					// the minimum number of characters are out at all.
					if( !foundBottom || minCallarixReleasedToSpawnBottom > _shopkinReleasedList.Count)
					{
						var newShopkin = SpawnShopkin(false);
						if(newShopkin != null)
							newShopkin.mover.moveForwardIn = bottomCallarixTurnAroundIn;
					}
				}

			}

            // Characters whose mover has reached its target go back to the pool; this runs even
            // before the timer starts.
            if (_shopkinReleasedList != null && _shopkinReleasedList.Count > 0)
            {
                for (int i = 0; i < _shopkinReleasedList.Count; ++i)
                {
                    if (_shopkinReleasedList[i].mover.HasReachedTarget())
                    {
						var shopkinObj = _shopkinReleasedList[i];
						_shopkinReleasedList.RemoveAt(i);
						ReturnShopkinToPool(shopkinObj);
                    }
                }
            }
		}

		private void HandleTouch()
		{
			foreach(Touch touch in Input.touches)
			{
				// Stationary touches are skipped, so a held finger is only updated when it moves
				// or ends.
				if(touch.phase == TouchPhase.Stationary)
					continue;

				bool doesExist = _fingerIdToShopkin.ContainsKey(touch.fingerId);

				// Drag targets come from where the touch ray meets the y = 0 ground plane; the
				// physics raycast is used only to pick a character at touch start.
				Plane plane = new Plane(Vector3.up, Vector3.zero);
				Ray ray = Camera.main.ScreenPointToRay(touch.position);

				Vector3 target = Vector3.zero;

				RaycastHit hit;
				bool detectedObject = Physics.Raycast(ray, out hit);

                RaycastController.Instance.RegisterRaycast();

				float hitDist;
				bool hitPlane = plane.Raycast(ray, out hitDist);

                RaycastController.Instance.RegisterRaycast();

				target = ray.GetPoint(hitDist);
                bool isAboveMax = target.z > ObralioMovement.TopDragLimitZ;

				bool isTouchDone = (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);

				if(doesExist)
				{
					//we're still dragging
					var dragger = _fingerIdToShopkin[touch.fingerId] as ObralioDragger;

					if(dragger != null)
					{
						dragger.OnTouchMove(target);

						if (dragger.obralio.mover.IsMovingToExit()) {
							// Once the character is heading to an exit, this finger keeps its
							// entry with a null dragger, so later moves do nothing and the finger
							// cannot pick up another character until it lifts.
							_fingerIdToShopkin[touch.fingerId] = null;
						}

						//we may have changed our position and dropped off the top of the screen.
						if(isTouchDone || isAboveMax)
						{
							dragger.OnTouchEnd();
						}
					}

					//drop off the top of the screen
					if(isAboveMax)
					{
						_fingerIdToShopkin[touch.fingerId] = null;
					}

					//if touch is done, remove from the hash
					if(isTouchDone)
					{
						_fingerIdToShopkin.Remove(touch.fingerId);
					}
				}
				else
				{
					//just started dragging
					if(detectedObject && !isTouchDone)
					{
						var dragger = hit.collider.gameObject.GetComponent<ObralioDragger>();
						// ContainsValue stops a second finger from grabbing a character that is
						// already held.
						if(dragger != null && dragger.isDragEnabled && !_fingerIdToShopkin.ContainsValue(dragger))
						{
							_fingerIdToShopkin.Add(touch.fingerId, dragger);

							dragger.OnTouchStart(target);
						}
					}
				}

			}
		}
		
		/// <summary>
		/// Builds instancesPerPrefab characters for each exit's group, plus as many of the no-exit
		/// type. E.g. 3 exits and 4 instances give 16 characters, shuffled into a random spawn
		/// order.
		/// </summary>
		private void CreateShopkinPool(int instancesPerPrefab)
		{
			_shopkinList = new List<Obralio>();
			_shopkinReleasedList = new List<Obralio>();

			float[] speeds = new float[] 
			{
				slowMovementSpeed,
				mediumMovementSpeed,
				fastMovementSpeed
			};

			int totalLength = (exits.Length+1) * instancesPerPrefab;
			int[] obralioTypes = new int[totalLength];

			for( int groupIndex = 0; groupIndex < exits.Length; groupIndex++)
			{
				for( int i = 0; i < instancesPerPrefab; i++)
				{
					obralioTypes[groupIndex*instancesPerPrefab + i] = exits[groupIndex].group;
				}
			}
			
			for( int i = 0; i < instancesPerPrefab; i++)
			{
				obralioTypes[exits.Length*instancesPerPrefab + i] = _noExitShopkinType;
			}

			for (int i =0; i < obralioTypes.Length * 2; i++)
			{
				int first = Random.Range(0, obralioTypes.Length );
				int second = Random.Range(0, obralioTypes.Length);
				int temp = obralioTypes[first];
				obralioTypes[first] = obralioTypes[second];
				obralioTypes[second] = temp;
			}

			for( int index = 0; index < totalLength; index++ )
			{
				int obralioType = obralioTypes[index];
				Transform shopkinPrefab = shopkinPrefabs[obralioType];
				var newShopkin = CreateShopkin(shopkinPrefab,obralioType, speeds);
				_shopkinList.Add(newShopkin);
			}

			// The coin has group -1 and only the slow speed, so its speed index, and the movement
			// type cast from it, is always 0.
			_shopkinCoin = CreateShopkin(coinPrefab,-1, new float[]{ speeds[0]});
			_shopkinCoin.IsCoin = true;
		}

		/// <summary>
		/// Wraps a model instance in a base-prefab instance that holds the Obralio, dragger and
		/// mover, under its riserObject. The base BoxCollider copies the model's collider scaled by
		/// the model's local scale, so touches hit the visible size. The result is left inactive.
		/// </summary>
		private Obralio CreateShopkin(Transform prefab, int group, float[] movementSpeeds )
		{
			Transform parent = Instantiate( basePrefab, basePrefab.position, basePrefab.rotation);
			parent.name = "Shopkin_"+prefab.name;

			Transform shopkinTransform = Instantiate( prefab, prefab.position, prefab.rotation);

			Obralio newShopkin = parent.gameObject.GetComponent<Obralio>();
			shopkinTransform.transform.parent = newShopkin.riserObject.transform;
			newShopkin.obralioObject = shopkinTransform.gameObject;

			shopkinTransform.position = Vector3.zero;
			shopkinTransform.localPosition = Vector3.zero;
			
			BoxCollider shopkinCollider = shopkinTransform.gameObject.GetComponent<BoxCollider>();
			BoxCollider baseCollider = parent.gameObject.GetComponent<BoxCollider>();
			
			Vector3 size =  shopkinCollider.size;
			size.x = size.x * shopkinTransform.localScale.x;
			size.y = size.y * shopkinTransform.localScale.y;
			size.z = size.z * shopkinTransform.localScale.z;
			baseCollider.size = size;
			
			Vector3 center =  shopkinCollider.center;
			center.x = center.x * shopkinTransform.localScale.x;
			center.y = center.y * shopkinTransform.localScale.y;
			center.z = center.z * shopkinTransform.localScale.z;
			
			baseCollider.center = center;

			newShopkin.Init(group);
			newShopkin.dragger.Init();

			int randomSpeedArrayIndex = Random.Range(0,movementSpeeds.Length);
			// The random speed index also serves as the MovementType, so the speed array order
			// must match that enum: slow, medium, fast.
			newShopkin.mover.Init(destXRange,destZPosition,movementSpeeds[randomSpeedArrayIndex],(ObralioMover.MovementType)randomSpeedArrayIndex,(uint)group);

			newShopkin.gameObject.SetActive(false);
			
			return newShopkin;
		}

		private Obralio getShopkin()
		{
			// Taken from the front, while ReturnShopkinToPool appends to the back, so pooled
			// characters are reused in turn.
			if (_shopkinList.Count > 0) {
				Obralio shopkinObj = _shopkinList[0];
				_shopkinList.RemoveAt(0);
				shopkinObj.gameObject.SetActive(true);
				return shopkinObj;
			}

			return null;
		}

		void ReturnShopkinToPool(Obralio shopkin)
		{
			shopkin.gameObject.SetActive (false);
			// The coin is never pooled; its inactive state alone marks it free for SpawnShopkin's
			// coin branch.
			if (shopkin != _shopkinCoin)
				_shopkinList.Add (shopkin);
		}

		public void OnLeaveDoor(ExitDoor exit, Obralio shopkin)
		{
			// Acts only while the character is in the air and not already heading to an exit, so
			// each drop onto a door is handled once; feedback depends on whether the groups match.
			if (!shopkin.dragger.IsOnLand () && !shopkin.mover.IsMovingToExit ()) {
				shopkin.dragger.DropToExit ();
				shopkin.dragger.isDragEnabled = false;
				shopkin.mover.MoveToExit(exit);

				if (shopkin.group == exit.group) {
					exit.ShowSuccess ();
					AudioController.Instance.PlayOneShotClip(_rightDoorSfx);
				} else {
					exit.ShowFailure ();
					AudioController.Instance.PlayOneShotClip(_wrongDoorSfx);
				}
			}


		}

		public void OnHitExit(ExitDoor exit, Obralio shopkin)
		{
			// Scores only matching groups, but the score display is refreshed on every arrival.
			if (shopkin.group == exit.group) {
				score++;
			}
			SetScore (score);


		}

		private void SetTutorialMode( bool enabled) {
			if( enabled) {
				_tutorialHand.DragHandBetweenPoints(TutorialProperties.HandPosition, TutorialProperties.EndHandPosition, TutorialProperties.AnimationTime);
			} else {
				_tutorialHand.Reset(gameObject,string.Empty);
			}
		}

	}
}
