/*
 * Runs one coin reward. CoinAction shows the coin's parent at full size and waits two seconds,
 * then plays the collect animation and effect and credits the coin through CoinUp. It then tweens
 * the parent down to zero over half a second and hides both the parent and the effect.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using TorvaRa;

namespace Callarix.TrickOrTreatController
{

public class TrickOrTreatCoin : MonoBehaviour {

    private float timer = 0;
    private bool started, interacted;
    private Animator coinAnimator;

    [SerializeField]
    private AudioClip collectSound;

    [SerializeField]
    private GameObject collectVFXPrefab;
    [SerializeField]
    private Transform coinTransform;

    public Animator CoinAnimator {
        get {
            return coinAnimator;
        }
    }
        
    // Use this for initialization
    void Start () {
        coinAnimator = GetComponent<Animator> ();

    }

    public void CoinUp() {
        // The previous progress is recorded before the coin is added; the sound, the blind bag
        // display and clearing the controller's CurrentCoin follow.
        PlayerController.Instance.SetPreviousProgress();
        PlayerController.Instance.IncreaseTotalCoins(1);
			MKAudioManager.Play (collectSound);


        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel> ().ShowBlindBagInGame (string.Empty, true);
        TrickOrTreatController.Instance.CurrentCoin = null;
    }
		
    public IEnumerator CoinAction() {

        timer = 1;
			transform.parent.localScale = Vector3.one;
        transform.parent.gameObject.SetActive (true);

        yield return new WaitForSeconds(2.0f);

        // coinAnimator is only filled in Start, so Start must have run before this trigger.
        coinAnimator.SetTrigger("Clicked");
        collectVFXPrefab.SetActive(true);
        CoinUp();
        transform.parent.DOScale(Vector3.zero, 0.5f);

        yield return new WaitForSeconds(0.5f);

        transform.parent.gameObject.SetActive(false);
        collectVFXPrefab.SetActive(false);
    }
}
}
