/*
 * One door of the trick-or-treat grid, holding a good and a bad character slot. Setting CellType
 * makes the cell claim a random good and a random bad character from the controller's shared flag
 * arrays, remember their indices and show only the one matching the type. Open and Close drive the
 * door animator. A tap is accepted while the door is open and for clickableTime seconds after
 * EndTurn starts the countdown, and it is forwarded once to the controller's TargetClicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Callarix.TrickOrTreatController;
using DG.Tweening;

namespace Callarix.TrickOrTreatController
{
	public class TrickOrTreatGridCell : MonoBehaviour, IPointerClickHandler {
	    private bool isOpen;
		public bool isTapped;

		[SerializeField]
		Animator doorAnimator;

	    [SerializeField]
	    Animator moveAnim;

        [SerializeField]
        Animator[] goodCharAnimator;
        [SerializeField]
        Animator[] badCharAnimator;

        int goodRand, badRand;
        public float clickableTime;

	    [SerializeField]
		GameObject[] goodCallarix;
        [SerializeField]
        GameObject[] badCallarix;

		public GameObject particleSpawn;


		public bool IsOpen {
			get {
				return isOpen;
			}
			set {
				isOpen = value;
			}
		}

		public int GoodRand {
			get {
				return goodRand;
			}
		}

		public int BadRand {
			get {
				return badRand;
			}
		}

		public GridCellType CellType {
			get {
				return cellType;
			}
			set {
				cellType = value;

				// Both pickers run whatever the type, so each cell set here uses up one good and
				// one bad flag. With seven flags of each, at most seven cells can be set per turn;
				// beyond that the pickers find no free flag and keep looping.
				getRandomGood ().SetActive ((cellType == GridCellType.Good) ? true : false);
				getRandomBad ().SetActive ((cellType == GridCellType.Bad) ? true : false);

			}
		}

	    public Animator[] GoodCharAnimator {
	        get {
	            return goodCharAnimator;
	        }
	    }

	    public Animator[] BadCharAnimator {
	        get {
	            return badCharAnimator;
	        }
	    }

        public GameObject[] GoodCallarix {
	        get {
	            return goodCallarix;
	        }
	    }

	    public GameObject[] BadCallarix {
	        get {
	            return badCallarix;
	        }
	    }

	    GridCellType cellType;
	    public bool isClosing;

		bool clickable;
	    public bool startClickCount;

		void Awake () {
			
		}
		// Update is called once per frame
		void Update () {
		    // Once EndTurn sets startClickCount, the window counts down each frame and holds the
		    // cell clickable until clickableTime drops below zero.
		    if (startClickCount) {
				clickableTime -= Time.deltaTime;
		        clickable = true;
		    }

			// This check runs every frame, so a leftover negative clickableTime would block taps.
			// NextTurn resets it to 0.75 before opening.
			if (clickableTime < 0)
			{
				clickable = false;
				startClickCount = false;
			}

        }

        /// <summary>
        /// Draws random indices until it hits a true flag, clearing each flag it draws. The hit is
        /// stored in goodRand so later animation and hiding find the same character.
        /// </summary>
        GameObject getRandomGood () {
            bool available = false;

            while (available == false) {
                int rand = Random.Range(0, TrickOrTreatController.Instance.goodCallarixIndex.Length);
                available = TrickOrTreatController.Instance.goodCallarixIndex [rand];
                   
                TrickOrTreatController.Instance.goodCallarixIndex [rand] = false;
                if (available) {
                    goodRand = rand;
                    return goodCallarix [rand];
                }
            }
            return null;
        }

        GameObject getRandomBad () {
            bool available = false;

            while (available == false) {
                int rand = Random.Range(0, TrickOrTreatController.Instance.badCallarixIndex.Length);
                available = TrickOrTreatController.Instance.badCallarixIndex [rand];

                TrickOrTreatController.Instance.badCallarixIndex [rand] = false;
                if (available) {
                    badRand = rand;
                    return badCallarix [rand];
                }
            }

            return null;

        }



				

		public void Open ()
		{
		    isClosing = false;
			clickable = true;
		    isOpen = true;
			doorAnimator.SetTrigger ("Open");
			isTapped = false;
		    animateScare();
		    
		}
		public void Close ()
		{	
			doorAnimator.SetTrigger("Close");
			isOpen = false;
		}
        void IPointerClickHandler.OnPointerClick(PointerEventData data)
        {

            // clickable, isOpen and startClickCount are all cleared right after the report, so one
            // opening yields at most one TargetClicked.
            if (clickable)
            {
                TrickOrTreatController.Instance.TargetClicked(this);
                // Marking the cell closed keeps grid.EndTurn from closing it again and restarting
                // its window.
                isOpen = false;
                clickable = false;
                startClickCount = false;
                
                // Taps during the open phase close the door here. Taps after EndTurn skip this,
                // because Close already ran.
                if (!isClosing)
                {
                    doorAnimator.SetTrigger("Close");
                }
            }
        }

        void animateScare() {
       
            // Each tag maps to fixed animator indices, such as Apple to 0 and 6 and Flat to 1 and
            // 5, matching the controller's success mapping. Bad characters only animate for Flat
            // and Apple.
            switch (goodCallarix [goodRand].tag) {
            case "Apple":
                goodCharAnimator [0].SetTrigger ("Scare");
                goodCharAnimator [6].SetTrigger ("Scare");
                break;

            case "Flat":
                goodCharAnimator [1].SetTrigger ("Scare");
                goodCharAnimator [5].SetTrigger ("Scare");
                break;
            case "DumMeeMee":
                goodCharAnimator [2].SetTrigger ("Scare");
                break;
            case "Lippy":
                goodCharAnimator [3].SetTrigger ("Scare");
                break;
            case "Pumpkin":
                goodCharAnimator [4].SetTrigger ("Scare");
                break;
          
            }
            
            switch (badCallarix [badRand].tag) {
            case "Flat":
                badCharAnimator [0].SetTrigger ("Scare");
                badCharAnimator [2].SetTrigger ("Scare");
                break;
            case "Apple":
                badCharAnimator [1].SetTrigger ("Scare");
                badCharAnimator [3].SetTrigger ("Scare");
                badCharAnimator [4].SetTrigger ("Scare");
                badCharAnimator [5].SetTrigger ("Scare");
                badCharAnimator [6].SetTrigger ("Scare");
                break;
            }
        }
	}
}
