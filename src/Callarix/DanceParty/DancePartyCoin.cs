/*
 * Plays a coin pickup each time the object is enabled. It fires the animator's "Right" trigger and
 * the collect sound. One second later it credits one coin and shows the blind bag panel and an
 * effect. After one more second it hides both.
 */
using System; using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorvaRa;

namespace Callarix.DanceParty
{
    public class DancePartyCoin : MonoBehaviour
    {
        float timer;

        bool started;
        bool interacted;

        Animator coinAnimator;

        [SerializeField] AudioClip collectSound;
        [SerializeField] GameObject collectVFXPrefab;
        [SerializeField] Transform coinTransform;

        private void OnEnable()
        {
            coinAnimator = GetComponent<Animator>();
            coinAnimator.SetTrigger("Right");
            MKAudioManager.Play(collectSound);
            // Invoke finds CoinUp by its string name, so the method name and this string must
            // match.
            Invoke("CoinUp", 1f);
        }

        public void CoinUp()
        {
            PlayerController.Instance.SetPreviousProgress();
            PlayerController.Instance.IncreaseTotalCoins(1);
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame(string.Empty, true);
            collectVFXPrefab.SetActive(true);
            collectVFXPrefab.transform.position = transform.position;
            StartCoroutine(TurnOffIE(1));
        }

        IEnumerator TurnOffIE(float delay)
        {
            // The real-time wait ignores time scale, so the effect and the coin still switch off
            // after one second while the game is paused.
            yield return new WaitForSecondsRealtime(delay);
            collectVFXPrefab.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
