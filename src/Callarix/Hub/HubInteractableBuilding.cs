using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Callarix.Hub
{
    /// <summary>
    /// A shop on a street that leads into its mini-game. Tapping an unlocked shop pans the camera to
    /// it and loads the game (straight away while panning is locked); tapping a locked one offers
    /// the unlock for keys in the UnlockShopPanel. The lock sign follows the store settings each
    /// time StoreSettingsController.UpdateLockStatus tells its listeners. SquashObject and
    /// LoopSquashObject squash the shop to draw the player's eye (tutorial, quests); a tap stops
    /// them.
    /// </summary>
    public class HubInteractableBuilding : HubInteractableObject, StoreSettingsController.StoreUnlockListener
    {
        [SerializeField]
        private Scenes game;

        [SerializeField]
        [Tooltip("Shown while the shop is locked, such as a padlock or closed shutters.")]
        private GameObject lockedSign;

        [SerializeField]
        [Header("Squash")]
        private Vector3 squashPunch = new Vector3(0.15f, -0.15f, 0.15f);

        [SerializeField]
        private float squashTime = 0.5f;

        [SerializeField]
        private float squashPause = 0.25f;

        private bool locked;
        private Tweener squashTween;
        private Coroutine squashLoop;
        private Vector3 restScale;
        private bool restScaleKnown;

        public Scenes Game
        {
            get { return game; }
        }

        public bool IsLocked
        {
            get { return locked; }
        }

        private void OnEnable()
        {
            StoreSettingsController.RegisterListener(this);
        }

        private void OnDisable()
        {
            StoreSettingsController.UnregisterListener(this);
            StopSquashing();
        }

        /// <summary>
        /// Called by StoreSettingsController for every registered shop.
        /// </summary>
        public void UpdateLockedStatus()
        {
            StoreSettingsController settings = Singleton<StoreSettingsController>.Instance;
            if (settings == null)
            {
                return;
            }

            locked = !settings.IsStoreUnlocked(game);
            if (lockedSign != null)
            {
                lockedSign.SetActive(locked);
            }
        }

        public override void Interact()
        {
            base.Interact();
            StopSquashing();

            // The lock is read again at the tap, in case the shop was unlocked since the last
            // update.
            UpdateLockedStatus();

            if (locked)
            {
                OfferUnlock();
            }
            else
            {
                OpenGame();
            }
        }

        /// <summary>
        /// One squash, unless one is already playing; safe to call every frame.
        /// </summary>
        public void SquashObject()
        {
            if (squashTween != null)
            {
                return;
            }

            RememberRestScale();
            squashTween = transform.DOPunchScale(squashPunch, squashTime, 2, 0.5f).OnComplete(() =>
            {
                squashTween = null;
                transform.localScale = restScale;
            });
        }

        /// <summary>
        /// Squashes the shop the given number of times, one after another, until tapped.
        /// </summary>
        public void LoopSquashObject(int times)
        {
            if (squashLoop != null)
            {
                StopCoroutine(squashLoop);
            }
            squashLoop = StartCoroutine(LoopSquash(times));
        }

        private IEnumerator LoopSquash(int times)
        {
            for (int i = 0; i < times; i++)
            {
                SquashObject();
                yield return new WaitForSeconds(squashTime + squashPause);
            }
            squashLoop = null;
        }

        private void StopSquashing()
        {
            if (squashLoop != null)
            {
                StopCoroutine(squashLoop);
                squashLoop = null;
            }
            if (squashTween != null)
            {
                squashTween.Kill();
                squashTween = null;
                transform.localScale = restScale;
            }
        }

        private void RememberRestScale()
        {
            if (!restScaleKnown)
            {
                restScale = transform.localScale;
                restScaleKnown = true;
            }
        }

        private void OpenGame()
        {
            HubController hub = HubController.Instance;
            if (hub == null || hub.IsCameraPanningLocked)
            {
                // A locked camera does not pan (CameraPan.PanToGame returns at once), so the game
                // loads from here.
                Singleton<MasterController>.Instance.LoadGame(game);
                return;
            }

            hub.PanToGameAndOpen(game);
        }

        private void OfferUnlock()
        {
            UnlockShopPanel unlockPanel = Singleton<PanelManager>.Instance.GetPanel<UnlockShopPanel>();
            if (unlockPanel == null)
            {
                Debug.LogError("No UnlockShopPanel to unlock " + game);
                return;
            }

            unlockPanel.ShowUnlockReguest(game, OnStoreUnlocked);
        }

        private void OnStoreUnlocked()
        {
            // Every shop, this one included, takes its new lock state.
            Singleton<StoreSettingsController>.Instance.UpdateLockStatus();
            SquashObject();
        }
    }
}
