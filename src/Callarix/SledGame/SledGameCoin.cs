/*
 * Each time this object is enabled it fires its "Right" animator trigger, credits the player one
 * coin, shows the collect effect at its position, plays the collect sound and then hides itself
 * after one second. CoinUp also calls SetPreviousProgress before adding the coin and asks the
 * blind box panel to show its in-game display.
 */
using TorvaRa;
using Callarix.SledGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.SledGame
{
    public class SledGameCoin : MonoBehaviour
    {
        private bool started;
        private bool interacted;
        private Animator coinAnimator;

        [SerializeField]
        private AudioClip collectSound;
        [SerializeField]
        private GameObject collectVFXPrefab;
        [SerializeField]
        private Transform coinTransform;
        /// <summary>
        /// Because this runs on every enable, re-enabling a pooled coin counts as a new collection.
        /// </summary>
        void OnEnable()
        {
            coinAnimator = GetComponent<Animator>();
            coinAnimator.SetTrigger("Right");
            CoinUp();
            MKAudioManager.Play(collectSound, false, 1, -1, default(Vector3));          
            StartCoroutine(TurnOff(1));
        }



        public void CoinUp()
        {
            collectVFXPrefab.SetActive(true);
            collectVFXPrefab.transform.position = transform.position;
            PlayerController.Instance.SetPreviousProgress();
            PlayerController.Instance.IncreaseTotalCoins(1);
           Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame();
        }


        private IEnumerator TurnOff(float delay)
        {
            // Uses real time, so the hide still happens after one second even when Time.timeScale
            // is zero.
            yield return new WaitForSecondsRealtime(delay);
            collectVFXPrefab.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }
}
