/*
 * Plays a coin pickup. On enable it shows the collect effect at the coin's position and rotation
 * and doubles the coin's scale. After one real-time second it starts a shrink tween, adds one coin
 * through the GameController, and deactivates both the effect and the coin.
 */
using DG.Tweening;
using Callarix;
using System.Collections;
using UnityEngine;

public class UICoin : MonoBehaviour
{
    [SerializeField]
    private GameObject collectVFX;

    void OnEnable()
    {
        collectVFX.SetActive(true);
        collectVFX.transform.position = transform.position;
        collectVFX.transform.localEulerAngles = transform.localEulerAngles;
        transform.localScale = Vector3.one * 2;
        StartCoroutine(AddCoinIE(1f));
    }

    private IEnumerator AddCoinIE(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        transform.DOScale(Vector3.zero, delay);
        GameController gameController = GameObject.FindObjectOfType<GameController>();
        gameController.IncreaseCoins(1);
        collectVFX.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
