/*
 * A bonus coin that, once enabled, collects itself after timeUntilAuto seconds, or sooner when a
 * click ray hits effectTransform's object while the game is not paused. Collection runs the Finish
 * coroutine. It stops the animator, shrinks the object, spawns the VFX and plays the sound. It
 * awards the coin 0.2 seconds later, then destroys the animator's object after another 0.2
 * seconds. The finishing flag stops the timer and repeated clicks from running collection twice.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupCakeBonusCoin : MonoBehaviour
	{
	
        float timer;
		bool started;
		bool finishing;

		public float timeUntilAuto = 5.0f;

		[SerializeField] Animator rootAnimator;

		[SerializeField] AudioClip collectSound;

		[SerializeField] string blindBagAnimName = "Cupcake";

		[SerializeField] GameObject collectVFX;
		[SerializeField] Transform effectTransform;

		void Start () 
		{
            timer = 0.0f;
		}
		
		void Update () 
		{
			if (started)
			{
                // The timer only advances after Enable sets started. With the default 5.0,
                // collection begins on the first frame past five seconds.
                timer += Time.deltaTime;

				if (timer > timeUntilAuto)
				{
					started = false;

					StartCoroutine(Finish());
				}
			}

            // Clicks are checked whether or not Enable has been called.
            if (Input.GetMouseButtonDown(0))
			{
                if (!MasterController.Instance.GamePaused)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit[] results = Physics.RaycastAll(ray, 100);

					foreach (RaycastHit ray_hit in results)
					{
                        if (ray_hit.transform.gameObject == effectTransform.gameObject)
						{
							Force();
						}
					}
                }
            }
		}

		public void Enable()
		{
			started = true;
		}

		public void PlayRight()
		{
			rootAnimator.SetTrigger("SpawnRight");
		}

		public void PlayLeft()
		{
			rootAnimator.SetTrigger("SpawnLeft");
		}

		public void Force()
		{
			started = false;

			StartCoroutine(Finish());
		}

		IEnumerator Finish()
		{
			if (finishing)
				yield break;
			finishing = true;

			rootAnimator.enabled = false;

			iTween.ScaleTo(this.gameObject, Vector3.zero, 0.4f);

			Instantiate(collectVFX, effectTransform.position, Quaternion.identity);

			AudioController.Instance.PlayOneShotClip(collectSound, false, 1.0f, 0.0f);

			yield return new WaitForSeconds(0.2f);

			CoinUp();

			yield return new WaitForSeconds(0.2f);

			Destroy(rootAnimator.gameObject);
		}

		public void CoinUp()
		{
			PlayerController.Instance.SetPreviousProgress();
			PlayerController.Instance.IncreaseTotalCoins(1);
			Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame(blindBagAnimName, true);
		}
	}
}
