/*
 * Sets up the cupcake game: picks a random customer character, builds the order cupcake at start,
 * and starts play right away or when the tutorial ends. At game over the score comes from how the
 * made cupcake compares with the order.
 */
using UnityEngine;
using System;

namespace Callarix.CupcakeShop {
	public class CupcakeMasterController : GameController {
		public static CupcakeMasterController Instance;

		public CupcakeShopStateController cupcakeStateController;
		public CupcakeShopCupcakeManager cupcakeManager;
		public TutorialHand tutorialHand;

		public int _coinChances;


		protected override void Initialize() {
			// inGameCharacter is set before base.Initialize runs.
			SetOrderObralio();

			base.Initialize();


			Instance = this;
		}

		protected override void Start() {
			base.Start();

			cupcakeManager.GenerateOrderCupcake();

			// During a tutorial, play starts from FinishedTutorial instead.
			if(!IsInTutorial()) {
				cupcakeStateController.StartGame();
			}
		}

		protected override void FinishedTutorial() {
			base.FinishedTutorial();

			cupcakeStateController.StartGame();
		}

		private void SetOrderObralio() {
			// Range with int bounds excludes 10, so the values 0 to 9 each pick one of the ten
			// characters with equal chance.
			int randomCharacter = UnityEngine.Random.Range(0,10);

			if(randomCharacter == 0) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.CheeseLouise;
			}
			if(randomCharacter == 1) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.CupcakeChic;
			}
			if(randomCharacter == 2) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.CupcakeQueen;
			}
			if(randomCharacter == 3) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.DLishDonut;
			}
			if(randomCharacter == 4) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.MaryMeringue;
			}
			if(randomCharacter == 5) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.Pretzelle;
			}
			if(randomCharacter == 6) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.RainbowBite;
			}
			if(randomCharacter == 7) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.ToastieBread;
			}
			if(randomCharacter == 8) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.WaffleSue;
			}
			if(randomCharacter == 9) {
				inGameCharacter = ShopkinRendererController.RendererCharacter.Wishes;
			}
		}

		protected override void Update() {
			base.Update();
		}

		private int GetFinalScore() {
			// Adds one to the comparison result, so a result of 2 gives a score of 3.
			return cupcakeManager.CompareCupcakes() + 1;
		}

		public void ShowGameOver() {
			// The score is assigned first so it is in place when OnGameOver runs.
			score = GetFinalScore();
			OnGameOver();
		}
	}
}
