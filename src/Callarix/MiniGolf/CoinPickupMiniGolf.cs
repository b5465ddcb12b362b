/*
 * A mini-golf coin that hides itself when coin spawning is not allowed, otherwise counts itself as
 * spawned, and pays out through MiniGolfController when a Player-tagged object enters its trigger.
 */
using UnityEngine;

namespace Callarix.MiniGolf
{
    public class CoinPickupMiniGolf : MonoBehaviour
    {

        [SerializeField]
        public GameObject particleEffect;

        public void Start()
        {
            GetComponent<Animator>().SetTrigger("idle");

            if (!Singleton<GameController>.Instance.CoinSpawnAllowed)
                this.gameObject.SetActive(false);
            else
                Singleton<GameController>.Instance.coinsSpawned++;
        }

        public void OnTriggerEnter(Collider collision)
        {
            if (collision.CompareTag("Player"))
            {
                MiniGolfController.Instance.CoinCollected();
                particleEffect.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }

    }
}
