/*
 * Runs the bone-toss minigame: a platform slides between two targets in a looping tween sequence,
 * a touch throws a bone when none is in flight, and the Bone component reports a catch or a miss
 * back here. A catch adds points, shows a particle effect for one second, shortens the platform's
 * travel time and, when the previous throw was also caught, adds no-miss quest progress. The
 * animator field is found on the platform in StartGame and is then used by ThrowBone and
 * RemoveActiveBone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Callarix.BoneToss;
using DG.Tweening;
using UnityEngine;

namespace Callarix.BoneToss
{
	public class BoneTossController : GameController
	{

		/// <summary>
		/// Resolves the shared GameController singleton, giving null when that instance is not a
		/// BoneTossController.
		/// </summary>
		public static BoneTossController Instance => Singleton<GameController>.Instance as BoneTossController;

		[Header("Bone Toss Specific")]
		[SerializeField]
		private Transform platform;

		[SerializeField]
		private Transform platformMoveTargetA;

		[SerializeField]
		private Transform platformMoveTargetB;

		[SerializeField]
		private float platformMoveTime = 4f;

		[SerializeField]
		private float platformMoveTimeMinimum = 1.4f;

		[SerializeField]
		private float platformMoveTimeIncrementer = .1f;

		Sequence platformMove = null;

		Tween tweenMoveA =null, tweenMoveB = null;

		[SerializeField]
		private GameObject bonePrefab;

		List<GameObject> activeBones = new List<GameObject>();

		[SerializeField]
		private Transform throwDirection;

		[SerializeField]
		private float throwForce = 5f;

		/// <summary>
		/// With the defaults, each catch takes 0.1s off 4s (3.9, 3.8, ...), reaching the 1.4s floor
		/// after about 26 catches; the new time applies when SetupTweens next builds a sequence.
		/// </summary>
		public void IncreaseSpeed()
		{
			resetTweens = true;

			// shorten the platform move time each time until it reaches its limit
			if (platformMoveTime > platformMoveTimeMinimum)
				platformMoveTime = Mathf.Max(platformMoveTime - platformMoveTimeIncrementer, platformMoveTimeMinimum);
		}

		[SerializeField]
		private GameObject particleEffect;

		private Coroutine boneDisableRoutine = null;

		private bool resetTweens = false;
		private bool successfulThrow = false;
		private bool boneInAir;
		[SerializeField]
		private int scoreIncrementer = 10;

		// Use this for initialization
		protected override void StartGame()
		{
			base.StartGame();
			SetupTweens();
			animator = platform.GetComponentInChildren<Animator>();
		}

		protected override void OnTimeUp()
		{
			base.OnTimeUp();
			animator.SetTrigger("GameOver");

		}

		private void SetupTweens()
		{
			// Killing without completing keeps the old sequence's OnComplete from firing and
			// starting a second rebuild.
			if(platformMove != null)
				platformMove.Kill(false);

			if(!IsGameRunning)
				return;
			platformMove = (DOTween.Sequence());
			// Each finished B-then-A round trip calls this method again, picking up the current
			// platformMoveTime; once the game stops, the early return above ends the loop.
			platformMove.OnComplete(SetupTweens);

			// Create and run the tween
			platformMove.Append(platform.DOMoveX (platformMoveTargetB.position.x, platformMoveTime)
				.SetEase(Ease.InOutSine));

			// Create and run the tween
			platformMove.Append(platform.DOMoveX (platformMoveTargetA.position.x, platformMoveTime)
				.SetEase(Ease.InOutSine));
			platformMove.Play();
		}

		protected override void Update()
		{
			base.Update();

			if (!IsGameRunning)
				return;

			UpdateTimeLeft();

			// The touch count stays above zero while a finger is held, so the empty activeBones
			// check is what limits play to one bone in flight.
			if (Input.touchCount > 0 && activeBones.Count == 0)
			{
				ThrowBone();
			}
		}


		public void ThrowBone()
		{
			GameObject bone = Instantiate(bonePrefab);
			animator.SetBool("Catching", true);

			bone.transform.position = throwDirection.position;

			Rigidbody rigidBody = bone.GetComponent<Rigidbody>();
			rigidBody.AddForce(throwDirection.forward * throwForce, ForceMode.Impulse);

			// Components drawn from 0 to 255 are never negative, so the normalized spin axis
			// always lies in the positive octant and the impulse has unit size.
			Vector3 randomVector = (new Vector3(UnityEngine.Random.Range(.0f, 255), UnityEngine.Random.Range(.0f, 255), UnityEngine.Random.Range(.0f, 255))).normalized;
			rigidBody.AddTorque(randomVector, ForceMode.Impulse);

			activeBones.Add(bone);
		}

		private IEnumerator BoneDisable()
		{
			yield return new WaitForSeconds(1);
			particleEffect.SetActive(false);
		}

		public void BoneCaught(GameObject boneGO)
		{
			particleEffect.SetActive(true);

			// Restarting the timer keeps the effect visible for a full second after the latest
			// catch.
			if (boneDisableRoutine != null)
				StopCoroutine(boneDisableRoutine);
			boneDisableRoutine = StartCoroutine(BoneDisable());

			score += scoreIncrementer;

			SetScore(score);

			IncreaseSpeed();

			// successfulThrow still holds the previous throw's result here, since RemoveActiveBone
			// below overwrites it, so only a catch that follows another catch counts.
			if(successfulThrow)
			{
				Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BoneToss_NoMisses, 1);
				Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BoneToss_NoMissesCumulative, 1);
			}
			
			RemoveActiveBone(boneGO, true);

			Destroy(boneGO);
		}

		Animator animator;

		public void RemoveActiveBone(GameObject boneGO, bool boneCaught){
			if(boneCaught)
				animator.SetTrigger("Caught");
			
			animator.SetBool("Catching", false);
			activeBones.Remove(boneGO);
			// Records this throw's outcome for the next BoneCaught check; a miss resets the
			// no-miss streak.
			successfulThrow = boneCaught;
		}
	}
}
