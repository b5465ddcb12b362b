/*
 * A hub coin that plays an appear effect and sound when it spawns. It is collected either by a tap
 * through Interact or automatically once it has been alive for five seconds. Collecting adds one
 * to the player's total coins, refreshes blind box progress and its bar, and stores the current
 * time under coinName. The coin then shrinks and is destroyed. HubCoinParent forwards Finish when
 * the drop ends; Finish returns the coin to Idle and, one frame later, moves it to its
 * grandparent's position. An empty coinName makes Interact return early.
 */
using UnityEngine;
using TorvaRa;

namespace Callarix.Hub
{
	public class HubCoin : HubInteractableObject
    {
        public string coinName = string.Empty;

        private bool canTouch;
        private float timeAlive;

        [SerializeField]
        private GameObject coinAppear;
        [SerializeField]
        private GameObject coinDisappear;
        [SerializeField]
        private AudioClip appearSound;
        [SerializeField]
        private AudioClip disappearSound;
        [SerializeField]
        private GameObject tweenTarget;

        private void Start()
        {
            Instantiate(coinAppear, this.transform.position, Quaternion.identity);
            MKAudioManager.Play(appearSound);
        }

        private void Update()
        {
            timeAlive += Time.deltaTime;
            if (timeAlive > 5f)
            {
                // Resetting to -5 means the next automatic Interact comes ten seconds later, and
                // by then coinName is empty, so that call returns early.
                timeAlive = -5f;
                canTouch = true;
                Interact();
            }
        }

        public void Finish()
        {
            animator.SetTrigger("Idle");
            StartCoroutine(FinishIE());
            canTouch = true;
        }

        private System.Collections.IEnumerator FinishIE()
        {
            // Waits one frame before repositioning.
            yield return 0;

            // get shop board position
            var newPos = transform.parent.parent.position;
            // Only x and z come from the grandparent; the coin keeps its current height.
            newPos.y = animator.transform.position.y;
            animator.gameObject.transform.position = newPos;
        }

        public void Play(string anim)
        {
            animator.SetTrigger(anim);
        }

        public override void Interact()
        {
            if (canTouch)
                Debug.Log("Coin: " + coinName);
            else
                return;
            
            if (coinName == string.Empty)
                return;

            PlayerController.Instance.SetPreviousProgress();
            PlayerController.Instance.IncreaseTotalCoins(1);
            PlayerController.Instance.CheckBlindBoxProgress(true);

            PanelManager.Instance.GetPanel<BlindBoxPanel>().SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.BlindBoxEarned);

            // The key is the name HubInteractableProp gave the coin, for example
            // HubCoin3Collected.
            MKPlayerPrefs.SetDate(coinName, System.DateTime.Now);
            // Clearing the name makes later Interact calls return early, so each coin pays out
            // once.
            coinName = string.Empty;
            StartCoroutine(DestroySelf());
            canTouch = false;
        }

        private System.Collections.IEnumerator DestroySelf()
        {
            animator.enabled = false;
            iTween.ScaleTo(tweenTarget, new Vector3(0, 0, 0), 0.4f);
            MKAudioManager.Play(disappearSound);
            GameObject particleEffect = Instantiate(coinDisappear, this.transform.position, Quaternion.identity);
            particleEffect.transform.SetParent(this.transform);
            yield return new WaitForSeconds(1.5f);
            // Destroys the animator's GameObject, which may not be this object, 1.5 s after the
            // 0.4 s shrink begins.
            Destroy(animator.gameObject);
        }
    }
}
