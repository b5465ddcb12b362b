using UnityEngine;
using System;
using Callarix.ScreenControllers;

namespace Callarix.CupcakeShop {
	public class CupcakeMasterController : GameController {
		public static CupcakeMasterController Instance;

		public CupcakeShopStateController cupcakeStateController;
		public CupcakeShopCupcakeManager cupcakeManager;
		public TutorialHand tutorialHand;

		public int _coinChances;


		protected override void Awake() {
			SetOrderObralio();

			base.Awake();


			Instance = this;
		}

		private void Start() {
			cupcakeManager.GenerateOrderCupcake();

			if(!IsInTutorial()) {
				cupcakeStateController.StartGame();
			}
		}

		protected override void FinishedTutorial() {
			base.FinishedTutorial();

			cupcakeStateController.StartGame();
		}

		private void SetOrderObralio() {
			int randomCharacter = UnityEngine.Random.Range(0,10);

			if(randomCharacter == 0) {
				inGameCharacter = ObralioRendererController.RendererCharacter.CheeseLouise;
			}
			if(randomCharacter == 1) {
				inGameCharacter = ObralioRendererController.RendererCharacter.CupcakeChic;
			}
			if(randomCharacter == 2) {
				inGameCharacter = ObralioRendererController.RendererCharacter.CupcakeQueen;
			}
			if(randomCharacter == 3) {
				inGameCharacter = ObralioRendererController.RendererCharacter.DLishDonut;
			}
			if(randomCharacter == 4) {
				inGameCharacter = ObralioRendererController.RendererCharacter.MaryMeringue;
			}
			if(randomCharacter == 5) {
				inGameCharacter = ObralioRendererController.RendererCharacter.Pretzelle;
			}
			if(randomCharacter == 6) {
				inGameCharacter = ObralioRendererController.RendererCharacter.RainbowBite;
			}
			if(randomCharacter == 7) {
				inGameCharacter = ObralioRendererController.RendererCharacter.ToastieBread;
			}
			if(randomCharacter == 8) {
				inGameCharacter = ObralioRendererController.RendererCharacter.WaffleSue;
			}
			if(randomCharacter == 9) {
				inGameCharacter = ObralioRendererController.RendererCharacter.Wishes;
			}
		}

		protected override void Update() {
			base.Update();
		}

		private int GetFinalScore() {
			return cupcakeManager.CompareCupcakes() + 1;
		}

		public void ShowGameOver() {
			score = GetFinalScore();
			OnGameOver();
		}
	}
}
