/*
 * Gates the Lil Secrets street behind an unlock flag: while locked the street is tinted and
 * tapping it pans there and opens the locket panel instead of the usual interaction. UnlockStreet
 * sets the flag once and plays a tween that pops and removes the lock sprite while the street
 * fades to white, then pans to the street and opens it.
 */
using DG.Tweening;
using UnityEngine;



namespace Callarix.Hub
{
    public class HubInteractableLilSecretsOverworld : HubInteractableOverworld
    {

        [SerializeField]
        private SpriteRenderer streetSprite;
        [SerializeField]
        private GameObject lockedSpriteGO;
        [SerializeField]
        private GameObject unlockParticleGO;
        [SerializeField]
        private Color lockedColor;

        protected override void Start()
        {
            // The locked or unlocked look is applied before base.Start runs.
            if (MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked)
                lockedSpriteGO.SetActive(false);
            else
                streetSprite.color = lockedColor; // Lil Secret street renderer
            
            base.Start();

        }

        /// <summary>
        /// This is called by derived classes to prepare interaction
        /// </summary>
        public override void Interact()
        {
            if (MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked)
                base.Interact();
            else
            {
                OverworldCameraRayCaster.Instance.PanToStreet(Street, () => PanelManager.Instance.ShowPanel<LilSecretsLocketPanel>());
            }
        }

        /// <summary>
        /// Call after you've returned from panning on Lil Secrets street. Tells the street that it is now unlocked. Will run once.
        /// </summary>
        public void UnlockStreet()
        {
            if (MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked) return;

            // Set first, so a repeat call returns at the guard even while the tween is still
            // playing.
            MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked.Value = true;

            // Perform Opening
            Sequence openSequence = DOTween.Sequence();
            openSequence.Append(lockedSpriteGO.transform.DOScale(1.2f, 0.5f));
            openSequence.Join(streetSprite.DOColor(Color.white, 1.0f));
            // Append waits for the longest tween so far, so the lock grows over 0 to 0.5 s, the
            // street fades over 0 to 1.0 s and the lock shrinks over 1.0 to 1.2 s.
            openSequence.Append(lockedSpriteGO.transform.DOScale(0, 0.2f));
            openSequence.OnComplete(() =>
            {
                lockedSpriteGO.SetActive(false);
                OverworldCameraRayCaster.Instance.PanToStreetAndOpen(Street);
            });
            openSequence.Play();


            // The particles start at once, not after the sequence.
            unlockParticleGO.SetActive(true);
        }
    }
}
