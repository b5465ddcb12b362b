using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorvaRa;
using System;
#if !UNITY_EDITOR
#endif

namespace Callarix.SledGame
{
	public class SledGameController : GameController
	{
		[SerializeField, Header("Sections")] private SledGameSection startSection;
		[SerializeField] private SledGameSection endSection;
		[SerializeField] private SledGameSection[] sections;
		[SerializeField] private Sled sled;
		[SerializeField] private GameObject giftCoin;
		
		[SerializeField, Header("Effects")] private Transform onCollectGiftEffect;
		[SerializeField] private Transform onCompleteFlipEffect;
		[SerializeField] private Transform onSledCrashEffect;
		[SerializeField, Header("Audio")] private AudioClip collectGiftSFX;
		[SerializeField] private AudioClip completeFlipSFX;
		[SerializeField] private GameObject collectParticle;
		[SerializeField, Header("CameraSettings")] private Camera gameCamera;
		[SerializeField] private FollowObject cameraFollow;
		[SerializeField] private float sixteenNineZoom;
		[SerializeField] private float sixteenNineEndGameZoom;
		[SerializeField] private float fourThreeZoom;
		[SerializeField] private float fourThreeEndGameZoom;
		
		
		public static SledGameController Instance {
			get { return (Singleton<GameController>.Instance as SledGameController); }
		}

		private bool endGameTriggered;

		private float startZoom;
		private float targetZoom;
		private Vector3 leftPoint;
		private Vector3 rightPoint;
		private bool createdEndPiece;
		private bool hasCrashed;

		private List<SledGameSection> createdSections = new List<SledGameSection>();

		override protected void InitGame ()
		{
			float screenRatio = (float)Screen.width / (float)Screen.height;
			float sixteenNineRatio = 1.77f;
			float fourThreeRatio = 1.33f;
			this.gameCamera.orthographicSize = Mathf.Lerp(this.fourThreeZoom, this.sixteenNineZoom, (screenRatio - fourThreeRatio) / (sixteenNineRatio - fourThreeRatio));
			this.startZoom = this.gameCamera.orthographicSize;
			this.targetZoom = Mathf.Lerp(this.fourThreeEndGameZoom, this.sixteenNineEndGameZoom, (screenRatio - fourThreeRatio) / (sixteenNineRatio - fourThreeRatio));

			base.InitGame();
			
			SledGameSection section = Instantiate(this.startSection, rightPoint, Quaternion.identity);
			leftPoint = section.transform.position;
			this.rightPoint += section.rightSidePoint;
			this.createdSections.Add(section);
		}

        override protected void StartGame ()
        {
            base.StartGame();

            this.cameraFollow.snapY = false;
            sled.StartMoving();
            hasCrashed = false;
        }
		
		override protected void Update ()
		{
			base.Update();
			UpdateCamera();
			UpdateChunks();
			UpdateTimeLeft();
		}

		override protected void OnTimeUp ()
		{
		}

		protected void UpdateCamera ()
		{
			if (this.endGameTriggered)
			{
				this.gameCamera.orthographicSize = Mathf.SmoothStep(this.gameCamera.orthographicSize, this.targetZoom, Time.deltaTime * 6);
			}
			else
			{
				RaycastHit2D frontCast = Physics2D.Raycast(this.sled.transform.position + new Vector3(75, 100, 0), -Vector2.up, 500, 1 << LayerMask.NameToLayer("Background"));
				if (frontCast.collider != null)
				{
					cameraFollow.offset.y = -(frontCast.distance - 100) / 3f;
				}
			}
		}
		
		protected void UpdateChunks ()
		{
			foreach (SledGameSection section in this.createdSections)
			{
				if (section.transform.position.x + section.rightSidePoint.x < this.sled.transform.position.x - 25f)
				{
					section.gameObject.SetActive(false);
				}
			}

			if (timeLeft > 0)
			{
				while (this.sled.transform.position.x > this.rightPoint.x - 100f)
				{
					SledGameSection section = Instantiate(sections[UnityEngine.Random.Range(0, sections.Length)], rightPoint, Quaternion.identity);

					this.rightPoint += section.rightSidePoint;
					this.createdSections.Add(section);
				}
			}
			else if (!createdEndPiece)
			{
				this.createdEndPiece = true;
				SledGameSection section = Instantiate(endSection, rightPoint, Quaternion.identity);
				this.rightPoint += section.rightSidePoint;
				this.createdSections.Add(section);
			}
		}
		
		public void OnGameComplete ()
		{
			this.endGameTriggered = true;
			cameraFollow.snapX = false;
			cameraFollow.offset = Vector3.zero;
			StartCoroutine(OnGameCompleteRoutine());
		}

		protected IEnumerator OnGameCompleteRoutine ()
		{
			yield return new WaitForSecondsRealtime(3f);
			OnGameOver();
			yield return new WaitForSecondsRealtime(.33f);
			this.sled.gameObject.SetActive(false);
			this.targetZoom = this.startZoom;
		}

		override protected void OnGameOver ()
		{
			base.OnGameOver();

			if (!hasCrashed)
			{
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.SledGame_NoCrash, Scenes.SledGame, 1);
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.SledGame_ScoreNoCrash, Scenes.SledGame, score);
			}
		}
		
		public void OnSledCrash ()
		{
			CreateEffectInUI(onSledCrashEffect, sled.transform.position);
			hasCrashed = true;
			score -= 1;
			if (score < 0)
				score = 0;
			SetScore(score);
		}

		
		public void OnCollectPickup (Vector3 pickupPoint)
		{
			CreateEffectInUI(onCollectGiftEffect, pickupPoint);
			Singleton<QuestController>.Instance.AddProgress(ObjectiveType.SledGame_Candy, Scenes.SledGame, 1);
			score += 2;
			SetScore(score);

            MKAudioManager.Play(collectGiftSFX, false, .9f, -1, Vector3.zero);
			Instantiate(collectParticle, pickupPoint, Quaternion.identity);

			if (CoinSpawnAllowed && UnityEngine.Random.Range(0, 100) < coinSpawnChance && !giftCoin.activeSelf)
			{
				this.giftCoin.SetActive(true);
				this.giftCoin.transform.position = this.sled.transform.position;
				coinsSpawned ++;
			}
		}

		public void OnDoFlip ()
		{
			CreateEffectInUI(onCompleteFlipEffect, sled.transform.position);
			Singleton<QuestController>.Instance.AddProgress(ObjectiveType.SledGame_Backflip, Scenes.SledGame, 1);
			score += 1;
			SetScore(score);
			
			MKAudioManager.Play(completeFlipSFX, false, .8f, -1, Vector3.zero);
		}

		protected void CreateEffectInUI (Transform effectPrefab, Vector3 worldPos)
		{
			Transform effect = Instantiate(effectPrefab);
			UI_InGameEffects.Instance.AddChild(effect, this.gameCamera.WorldToScreenPoint(worldPos));
			Hashtable moveProps = new Hashtable();
			moveProps.Add("position", effect.localPosition + new Vector3(0, 210, 0));
			moveProps.Add("islocal", true);
			moveProps.Add("time", 1);
			moveProps.Add("ignoretimescale", true);
			moveProps.Add("easetype", iTween.EaseType.easeOutExpo);
			iTween.MoveTo(effect.gameObject, moveProps);
			
			UnityEngine.UI.Image image = effect.GetComponent<UnityEngine.UI.Image>();
			if (image != null)
			{
				image.CrossFadeAlpha(0, 1, true);
			}

			StartCoroutine(DestroyEffect(effect.gameObject));
		}
		
		IEnumerator DestroyEffect(GameObject effect)
		{
			yield return new WaitForSeconds(1.1f);
			Destroy(effect);
		}
	}
}
