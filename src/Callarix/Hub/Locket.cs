/*
 * A one-time collectible in the hub. It shows only where the unlock manager uses its location, and
 * only while that location is still locked and no tutorial is running. Tapping it records the
 * unlock, plays a grow-then-shrink tween, then hides it and opens the locket panel.
 */
using UnityEngine;
using DG.Tweening;

namespace Callarix.Hub
{
    public class Locket : HubInteractableObject
    {
        [SerializeField]
        private int locketLocationID;

        private bool isInteracting;

        private void Start()
        {
            gameObject.SetActive(Singleton<MasterController>.Instance.UnlockManager.IsLocketLocationUsed(locketLocationID) ? true : false);

            // This runs after the first SetActive, so an unlocked location or an active tutorial
            // hides the locket even when the location is used.
            if (Singleton<MasterController>.Instance.UnlockManager.IsLocketUnlockedAtLocation(locketLocationID) ||
                Singleton<TutorialManager>.Instance.IsTutorialActive)
            {
                gameObject.SetActive(false);
            }
        }

        public override void Interact()
        {
            // Blocks repeat taps while the tween plays.
            if (isInteracting)
            {
                return;
            }
            isInteracting = true;

            base.Interact();

            // The unlock is stored at tap time, before the 0.7 second animation starts.
            Singleton<MasterController>.Instance.UnlockManager.UnlockLocket(locketLocationID);

            Sequence delayGemSequence = DOTween.Sequence();

            delayGemSequence.Append(transform.DOScale(1.2f, 0.5f));
            delayGemSequence.Append(transform.DOScale(0f, 0.2f));
            delayGemSequence.OnComplete(FinishInteract);

            delayGemSequence.Play();
        }

        private void FinishInteract()
        {
            // Set the locket inactive. Once unlocked, the location is inactive forever
            gameObject.SetActive(false);

            // Open the locket panel
            Singleton<PanelManager>.Instance.ShowPanel<LilSecretsLocketPanel>();
        }
    }
}
