/*
 * Plays a gift coin's landing and collection sequence each time the object is enabled, then
 * credits one coin and disables itself. The controller activates it at a collected pickup's
 * position. The timed steps in Collect take 1.9 seconds in total, after which the coin can be
 * enabled again.
 */
using UnityEngine;
using System.Collections;
using TorvaRa;
using DG.Tweening;

namespace Callarix{
    public class FashionBoutiqueCoin : MonoBehaviour{
        [SerializeField]
        Animator animator;
        [SerializeField]
        GameObject collectVFX;
        [SerializeField]
        Transform particleRoot;

        private void OnEnable()
        {
            // Restores the scale that the DOScale tween in the previous run shrank to zero.
            transform.localScale = Vector3.one;
            StartCoroutine(Collect());
        }

        protected IEnumerator Collect(){
            yield return new WaitForSeconds(0.5f);
            animator.SetTrigger("Land");
            yield return new WaitForSeconds(1);
            collectVFX.SetActive(true);
            collectVFX.transform.position = transform.position;
            transform.DOScale(Vector3.zero, 0.4f);
            yield return new WaitForSeconds(0.2f);
            FashionParadeGameController.Instance.IncreaseCoins(1, string.Empty);
            yield return new WaitForSeconds(0.2f);
            collectVFX.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
