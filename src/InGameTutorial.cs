/*
 * Runs a tap-through message overlay. Each Show method fills a list of text terms, puts the first
 * on both the left and right text panels, sets the character shown and picks which side's panel is
 * visible. Each released touch or Escape press moves to the next term. After the last term the
 * canvas is closed, the object is hidden a moment later and the completion callback runs once.
 * Input is ignored for half a second after showing, and while the game is paused or the parent
 * gate is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameTutorial : MonoBehaviour
{
	[SerializeField] private GameObject		tutorialLeft;
	[SerializeField] private GameObject		tutorialRight;
	[SerializeField] private BasicTextUpdater	tutorialTextLeft;
	[SerializeField] private BasicTextUpdater	tutorialTextRight;

	/// <summary>
	/// The terms are passed to SetTerm on the text panels rather than shown directly;
	/// _currentMessageID indexes the one on screen.
	/// </summary>
	private List<string>	_shopkinMessageTerms;
	private int				_currentMessageID;

	public delegate void OnTutorialComplete();

	/// <summary>
	/// It is cleared after it runs, so each assignment fires at most once.
	/// </summary>
	public OnTutorialComplete onCompleteCallback;

	private bool lockTouch = false;

	public void ShowScreen(Scenes game, ShopkinRendererController.RendererCharacter character, bool useLeft = true)
	{
		_shopkinMessageTerms = new List<string>();

		_currentMessageID = 0;

		// Each game has its own ordered terms; a game not listed returns without changing what is
		// shown and leaves the new list empty.
		switch(game)
		{
		case Scenes.CandyShop:

			_shopkinMessageTerms.Add("IntroText/CandyShop1");

			_shopkinMessageTerms.Add("IntroText/CandyShop2");

			break;
		case Scenes.CupcakeShop:

			_shopkinMessageTerms.Add("IntroText/CupcakeShop");

			break;
		case Scenes.FashionBoutique:

			_shopkinMessageTerms.Add("IntroText/FashionBoutique1");

			_shopkinMessageTerms.Add("IntroText/FashionBoutique2");

			break;
		case Scenes.Homewares:

			_shopkinMessageTerms.Add("IntroText/Homewares1");

			_shopkinMessageTerms.Add("IntroText/Homewares2");

			break;
		case Scenes.SmallMart:

			_shopkinMessageTerms.Add("IntroText/SmallMart1");

			_shopkinMessageTerms.Add("IntroText/SmallMart2");

			break;
		case Scenes.PetkinsPark:

			_shopkinMessageTerms.Add("IntroText/PetkinsPark1");

			_shopkinMessageTerms.Add("IntroText/PetkinsPark2");

			break;
		case Scenes.Donutina:

			_shopkinMessageTerms.Add("IntroText/Donutina1");

			_shopkinMessageTerms.Add("IntroText/Donutina2");
	                
			_shopkinMessageTerms.Add("IntroText/Donutina3");

			break;
		case Scenes.StationeryShop:

			_shopkinMessageTerms.Add("IntroText/StationaryShop1");

			_shopkinMessageTerms.Add("IntroText/StationaryShop2");

			break;
		case Scenes.CakeDrop:
			_shopkinMessageTerms.Add("IntroText/CakeDrop1");
	            
			_shopkinMessageTerms.Add("IntroText/CakeDrop2");
	            
			    _shopkinMessageTerms.Add("IntroText/CakeDrop3");
			break;
		case Scenes.PamCake:
			_shopkinMessageTerms.Add("IntroText/PamCake1");
			_shopkinMessageTerms.Add("IntroText/PamCake2");
			break;
		case Scenes.ChefClub:
			_shopkinMessageTerms.Add("IntroText/ChefClub1");
			_shopkinMessageTerms.Add("IntroText/ChefClub2");
			_shopkinMessageTerms.Add("IntroText/ChefClub3");
			break;
		case Scenes.Bowling:
			_shopkinMessageTerms.Add("IntroText/Bowling1");
			_shopkinMessageTerms.Add("IntroText/Bowling2");
			_shopkinMessageTerms.Add("IntroText/Bowling3");
			break;
		case Scenes.SledGame:
			_shopkinMessageTerms.Add("IntroText/SledGame1");
			_shopkinMessageTerms.Add("IntroText/SledGame2");
			_shopkinMessageTerms.Add("IntroText/SledGame3");
			break;
        default:

			return;
		}

		SetMessageTerm(_shopkinMessageTerms[_currentMessageID]);

		ShopkinRendererController.Instance.SetCharacter(character);

		// Turning the object off and on again reruns OnEnable, so the half-second touch block
		// restarts even if the overlay was already visible.
		gameObject.SetActive(false);

		gameObject.SetActive(true);

		// Both text panels hold the same term, and only the chosen side is shown.
		tutorialLeft.SetActive(useLeft);

		tutorialRight.SetActive(!useLeft);
	}

	void OnEnable()
	{
		CancelInvoke("HideScreen");
		StartCoroutine(BlockTouchOnShow());
	}

	public void ShowSingleMessage(string messageTerm, ShopkinRendererController.RendererCharacter character, bool useLeft = true)
	{
		Debug.Log("Show character " + character.ToString());

		_shopkinMessageTerms = new List<string>();

		_currentMessageID = 0;

		_shopkinMessageTerms.Add(messageTerm);

		SetMessageTerm(_shopkinMessageTerms[_currentMessageID]);

		ShopkinRendererController.Instance.SetCharacter(character);

		gameObject.SetActive(false);

		gameObject.SetActive(true);

		tutorialLeft.SetActive(useLeft);

		tutorialRight.SetActive(!useLeft);

		StartCoroutine(BlockTouchOnShow());
	}

    public void ShowMultipleMessages(List<string> terms, ShopkinRendererController.RendererCharacter character, bool useLeft = true)
    {
        _shopkinMessageTerms = new List<string>();

        _shopkinMessageTerms.AddRange(terms);

        _currentMessageID = 0;

        // An empty terms list makes this index throw, so callers must pass at least one term.
        SetMessageTerm(_shopkinMessageTerms[_currentMessageID]);

		ShopkinRendererController.Instance.SetCharacter(character);

        gameObject.SetActive(false);

        gameObject.SetActive(true);

        tutorialLeft.SetActive(useLeft);

        tutorialRight.SetActive(!useLeft);
    }

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	private void SetMessageTerm(string messageTerm)
	{
		tutorialTextLeft.SetTerm(messageTerm);

		tutorialTextRight.SetTerm(messageTerm);
	}

	IEnumerator BlockTouchOnShow()
	{
		lockTouch = true;
		yield return new WaitForSeconds(0.5f);
		lockTouch = false;
	}


	void Update()
	{
		if(lockTouch || MasterController.Instance.GamePaused || MasterUIController.Instance.ParentGateOpen){
            return;
        }

		// A new check starts on every frame that is not blocked. Each check waits one frame and
		// tests the locks again, so a tap during a pause or the half-second block is not counted.
		StartCoroutine(CheckForTouches());
	}

    protected IEnumerator CheckForTouches()
    {
        yield return null;

        // The state is tested again because it may have changed during the frame the check waited.
        if (lockTouch || MasterController.Instance.GamePaused || MasterUIController.Instance.ParentGateOpen)
        {
            yield break;
        }

        List<Touch> touches = InputHelper.GetTouches();

        bool hasReleased = false;

        for (int i = 0; i < touches.Count; i++)
        {
            // Any finger lifting this frame counts as one tap, however many fingers ended.
            if (touches[i].phase == UnityEngine.TouchPhase.Ended)
            {
                hasReleased = true;
            }
        }


        // Pressing Escape also moves on, just like a tap.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            hasReleased = true;
        }

        if (hasReleased)
        {
            _currentMessageID ++;

            // With two terms, the first tap moves to index 1 and shows it; the second makes the
            // index 2, which ends the tutorial.
            if (_currentMessageID < _shopkinMessageTerms.Count)
            {
                SetMessageTerm(_shopkinMessageTerms[_currentMessageID]);
            }
            else if (_currentMessageID >= _shopkinMessageTerms.Count)
            {
                GetComponent<UI_Canvas_Controller>().CloseAll();  
                // Hiding waits 0.26 s after CloseAll, while the callback runs at once, before the
                // object is hidden; a step that the callback shows cancels the hide.
                Invoke("HideScreen", 0.26f );

                // Cleared before it runs, so a step that the callback chains keeps its own callback.
                OnTutorialComplete callback = onCompleteCallback;
                onCompleteCallback = null;
                if (callback != null)
                {
                    // call the callback function after closing the tutorial
                    callback();
                }

            }
        }
	}
}
