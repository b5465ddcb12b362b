using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

namespace Callarix.Hub {
    public class HubInteractableObralio : HubInteractableObject {
        [SerializeField] private HubShopkin obralio;
        [SerializeField] private bool isCoin;
        [SerializeField] private AudioClip coinSound;
        [SerializeField] private GameObject coinEffect;
        [SerializeField] private Transform coinTarget;

        void Start() {
            if (obralio == null) {
                obralio = GetComponent<HubShopkin>();
            }
        }

        /// <summary>
        /// A coin interaction plays the obralio action without its usual behaviour, then turns into
        /// a coin that is collected after the returned time.
        /// </summary>
        public override void Interact() {
            if (obralio == null) return;
            float time = obralio.Interact(!isCoin);
            if (isCoin) {
                StartCoroutine(coinInteract(time));
            }
        }

        private bool ClickThrough() {
            EventSystem eventSys = Singleton<MasterController>.Instance.EventSystem;
            if (eventSys.IsPointerOverGameObject()) {
                return true;
            }
            for (int i = 0; i < 10; i++) {
                if (eventSys.IsPointerOverGameObject(i)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// isCoin is cleared and obralio set to null, so further taps do nothing while the coin
        /// shrinks and flies to its target.
        /// </summary>
        private IEnumerator coinInteract(float time) {
            TorvaRa.MKAudioManager.Play(coinSound);

            // The previous progress is recorded before the coin is added, so the blind box bar can
            // show the change.
            PlayerController.Instance.SetPreviousProgress();
            PlayerController.Instance.IncreaseTotalCoins(1);
            PlayerController.Instance.CheckBlindBoxProgress(true);

            Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.BlindBoxEarned, null);

            isCoin = false;
            yield return new WaitForSeconds(time);

            GameObject effect = Instantiate(coinEffect, coinTarget.position, Quaternion.identity);

            obralio = null;
            iTween.ScaleTo(gameObject, Vector3.zero, 0.15f);
            iTween.MoveTo(gameObject, coinTarget.position, 0.15f);
            yield return new WaitForSeconds(0.15f);

            // The effect is removed a second after it spawns, while this object is destroyed at
            // once after its 0.15 second tween.
            Destroy(effect, 1);
            Destroy(gameObject);
        }

    }
}
